/*
 * Talks to the game's HTTP server through coroutines and keeps the login, ranking, avatar-cache
 * and purchase-record state that other code reads. Login starts at fGetUserID. The returned uid
 * and pass go into fields and PlayerPrefs, then the profile is fetched and the total score is
 * posted to the "all" ranking. After that the player's own rank and two leaderboard slices are
 * loaded. Each leaderboard entry gets its own profile request, and a shared counter shows when all
 * have returned so the current scene's UI can finish. Purchase records use a separate userId and
 * iPass filled by GetUCUserInfo, and the shared list and hash fields build the record JSON posted
 * back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HttpCommand:MonoBehaviour
{
    /// <summary>
    /// Inserted into the Android purchase-record URLs.
    /// </summary>
    private string platformName = "uc";
    /// <summary>
    /// Scratch values that AssignMapNature fills from the latest rank reply, read right after by
    /// GetScore and SetSlider. Keys missing from a reply leave the previous values in place.
    /// </summary>
    private int vScore;
    private int vTotal;
    private int vRank;
    public string userName;
    public  string playImg;
    public string modelFile;
    public string uId;
    public string pass;
    int initCout = 0;
    /// <summary>
    /// Player's own rank entry per ranking name. The shown code only writes the "all" key,
    /// replacing any earlier entry.
    /// </summary>
    public Dictionary<string, UserRankEntyty> dict = new Dictionary<string, UserRankEntyty>();
    /// <summary>
    /// Avatar cache directory under persistentDataPath, set in Awake. Cached files are named by the
    /// image URL's hash code.
    /// </summary>
    private string path = string.Empty;
    /// <summary>
    /// Device token stored by SendDeviceToken. The purchase-verify URL falls back to it when uId is
    /// null.
    /// </summary>
    private string _token = string.Empty; 
    public string address = "https://api.gameserver.example";
    /// <summary>
    /// Shared by getUserAuxinfo, which replaces it with the server's record array, and by
    /// setMessageToJson, which appends the new record to it before serializing hash.
    /// </summary>
    ArrayList list = new ArrayList();
    Hashtable hash = new Hashtable();
    /// <summary>
    /// Profile replies received since fSendAllScored reset it. It is compared with vOneRankCount +
    /// vWorldRankCount to tell when the leaderboards are fully loaded.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Entry counts of the personal-window list (type 0) and the world top list (type 1), each set
    /// when its list arrives.
    /// </summary>
    int vOneRankCount = 0;
    int vWorldRankCount = 0;

    /// <summary>
    /// Identity used only by the purchase-record requests. GetUCUserInfo fills it together with
    /// iPass, and it is separate from uId and pass.
    /// </summary>
    public string userId = string.Empty;
    private string iPass = string.Empty;
    /// <summary>
    /// Order fields kept by fSetUserAuxinfo until getUserAuxinfo decides whether to post a new
    /// record.
    /// </summary>
    private string _orderId = string.Empty;
    private string _productId = string.Empty;
    private string _productName = string.Empty;
    private string _state = string.Empty;
    /// <summary>
    /// Leaderboard entries by type: 0 is the window around the player's own rank, 1 is the world
    /// top 1 to 10. fSendAllScored creates a new one on each load.
    /// </summary>
    public Dictionary<int, List<UserRankEntyty>> rankList;
    /// <summary>
    /// rePay is set when an existing record matches the product being bought, and setInfo marks
    /// that a new record must be posted. getUserAuxinfo checks rePay first.
    /// </summary>
    public bool rePay = false;
    public bool setInfo = false;
    

    /// <summary>
    /// Last status value returned by purchase verification. It is static, so it can be read without
    /// an instance.
    /// </summary>
    public static string status = string.Empty;
    void Awake()
    {
        // The directory is created here once, so DownloadImage can write cache files without
        // checking for it.
        path = Application.persistentDataPath + "/ImageCache/";
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }
    }
    /// <summary>
    /// Entry point of login. It starts the request that trades the code for a uid and pass.
    /// </summary>
    public void fGetUserID(string code)
    {
        initCout = Unit.instance.fGetDictCount(); 
        StartCoroutine(GetUserID(code));
    }
    IEnumerator GetUserID(string code)
    {
        // The login code goes in the URL path. The reply must be a JSON object, because the
        // decoded value is cast to Hashtable.
        WWW download = new WWW(address + "/kjyx/applogin/" + code);
        yield return download;
        if (download.error != null)
        {
            print("get userID is error, because --------------" + download.error);
            yield return null;
        }
        else
        {
            Debug.Log("uid response received, length -------:" + download.text.Length);
            if (download.text != string.Empty)
            {
                Debug.Log("------------------>     1");
                Hashtable iHashtable = (Hashtable)MiniJSON.jsonDecode(download.text);

                Debug.Log("------------------>     2");
                foreach (DictionaryEntry de in iHashtable)
                {
                    getUid(de.Key, de.Value);
                }
                Debug.Log(uId);
                // Both follow-up requests start without waiting on each other. fSendAllScored
                // returns early if no uid was found.
                fGetUserInfo();
                fSendAllScored();
            }
            else
            {
                Debug.Log("error");
            }
            
        }
    }
    /// <summary>
    /// A key equal to "uid" or "pass" stores its value in the field and in PlayerPrefs, so it
    /// persists across sessions. Other keys are ignored.
    /// </summary>
    void getUid(object myKey, object myValue)
    {
        if (object.Equals(myKey, "uid"))
        {
            Debug.Log("------------------------------------" + myValue);
            uId = myValue.ToString();
            PlayerPrefs.SetString("uId", uId);
        }
        if (object.Equals(myKey, "pass"))
        {
            pass = myValue.ToString();
            PlayerPrefs.SetString("pass", pass);
            Debug.Log("-----> pass is ----------------> received");
        }
    }

    public void fGetUserInfo()
    {
        StartCoroutine(GetUserInfo());
    }

    /// <summary>
    /// Fills userName and playImg from the nickname and headimgurl keys. An empty reply clears uId,
    /// which makes the later score, rank and record calls return early.
    /// </summary>
    IEnumerator GetUserInfo()
    {
        WWW download = new WWW(address + "/ginfo/"+uId);
        yield return download;
        if (download.error != null)
        {
            Debug.Log("get user info is error, because ----"+download.error);
            yield return null;
        }
        else
        {
            if (download.text != string.Empty)
            {
                Debug.Log("--------------------------------"+download.text);
                Hashtable iHashtable = (Hashtable)MiniJSON.jsonDecode(download.text);
                foreach (DictionaryEntry de in iHashtable)
                {
                    getUserInfo(de.Key, de.Value);
                }
            }
            else
            {
                uId = string.Empty;
            }
        }
    }

    public void fGetUserInfoForUID(UserRankEntyty userinfo)
    {
        StartCoroutine(GetUserInfoForUID(userinfo)); 
    }

    /// <summary>
    /// Fills one leaderboard entry's name and avatar URL in place, then counts the reply. On error,
    /// yield return null only waits one frame, so count is still incremented and a failed profile
    /// does not stall completion.
    /// </summary>
    IEnumerator GetUserInfoForUID(UserRankEntyty userinfo)
    {
        WWW download = new WWW(address + "/ginfo/" + userinfo.uId);
        yield return download;
        if (download.error != null)
        {
            Debug.Log("get user info is error, because ----" + download.error);
            yield return null;
        }
        else
        {
           
            if (download.text != string.Empty)
            {
                Hashtable iHashtable = (Hashtable)MiniJSON.jsonDecode(download.text);
                foreach (DictionaryEntry de in iHashtable)
                {
                    if (object.Equals(de.Key, "nickname"))
                    {
                        userinfo.userName = de.Value.ToString();
                    }
                    if (object.Equals(de.Key, "headimgurl"))
                    {
                        userinfo.img = de.Value.ToString();
                    }
                }
            }
            else
            {
                Debug.Log("--------------uid:"+userinfo.uId);
            }
        }
        count++;
        Debug.Log("-----------count"+count+"---------------vonrankcount:"+vOneRankCount+"--------vwork:"+vWorldRankCount);
        // For example, with 10 personal and 10 world entries, this fires when count reaches 20.
        // The rankList check means both counts are already set, because each list stores its count
        // before adding entries.
        if (count == ( vOneRankCount + vWorldRankCount ) && rankList.Count == 2)
        {
            Debug.Log("------------Down ------------------------ Complete--------------");
            // The loaded scene name decides which UI is told the leaderboards are ready.
            if (Application.loadedLevelName == "CheckLevel")
            {
                Debug.Log("------------CheckLevel --------------");
                CheckLevelUI_N.instance.fSetRefresh(false);
                CheckLevelUI_N.instance.fComplete();
            }
            else
            {
                Debug.Log("------------SettlementUI --------------");
                SettlementUI_N.instance.fCloseUI();
                SettlementUI_N.instance.fComplete(); 
            }
            
        }
    }
    void getUserInfo(object iKey, object iValue)
    {
        if (object.Equals(iKey, "nickname"))
        {
            userName = iValue.ToString();
            Debug.Log("userName is ----------:"+userName);
        }
        if (object.Equals(iKey, "headimgurl"))
        {
             playImg = iValue.ToString();
        }
        
    }
    /// <summary>
    /// Does nothing until login has produced a uId.
    /// </summary>
    public void fSendScore(string rankName,int score)
    {
        if (uId != string.Empty)
        {
            StartCoroutine(SendScore(rankName,score));
        }
        
    }
    IEnumerator SendScore(string rankName,int score)
    {
        Debug.Log("sceneName is ------------------------: " + rankName);
        WWWForm form = new WWWForm();
        form.AddField("uid", uId);
        form.AddField("pass", pass);
        form.AddField("score", score);
        // rankName picks the ranking in the URL path. "all" is the ranking that receives the total
        // score.
        WWW download = new WWW(address + "/kjyx_rank_"+rankName+"/newrank", form);
        yield return download;
        if (download.error != null)
        {
            print("send score is error, because --------------------------:" +download.error);
            yield return null;
        }
    }
    public void fGetScore(string sceneName)
    {
        if (uId == string.Empty)
        {
            return;
        }
        StartCoroutine(GetScore(sceneName));
    }
    IEnumerator GetScore(string sceneName)
    {
        Debug.Log("------------------GetScore:"+sceneName);
        // Same endpoint SetSlider uses. The reply's score, total and rank go into the shared
        // scratch fields.
        WWW download = new WWW(address + "/kjyx_rank_"+sceneName+"/bestranks/" + uId);
        yield return download;
        if (download.error == null)
        {
            if (download.text != string.Empty)
            {
                Debug.Log(download.text);
                Hashtable iHashtable = (Hashtable)MiniJSON.jsonDecode(download.text);
                foreach (DictionaryEntry de in iHashtable)
                {
                    AssignMapNature(de.Key, de.Value);
                }
                Debug.Log("-----------sceneName------");
                UserRankEntyty uRank = new UserRankEntyty(vScore, vTotal, vRank);
                // Only the "all" ranking stores the entry and loads leaderboards. Any other name
                // just parses the reply.
                if (sceneName == "all")
                {
                    Debug.Log("-------------------------加载个人榜-------------------"+(uRank.rank - 2)+"-----------------stop:"+(uRank.rank + 7));
                    if (dict.ContainsKey(sceneName))
                    {
                        dict[sceneName] = uRank;
                    }
                    else
                    {
                        dict.Add(sceneName, uRank);
                    }
                    // Requests a 10-place window starting two places above the player, so rank 5
                    // asks for 3 to 12. For ranks 1 and 2 the start would fall below 1, so 1 to 10
                    // is asked instead. Type 1 always loads the world top 1 to 10.
                    if (uRank.rank - 2 < 1)
                    {
                        fGetMoreRank(1, 10, 0);
                    }
                    else
                    {
                        fGetMoreRank(uRank.rank - 2, uRank.rank + 7, 0);
                    }
                    fGetMoreRank(1, 10, 1);
                }
            }
            else
            {
                Debug.Log("------为获取个人分数-----");
            }

        }
        else
        {
            print("get score is error, because -----------: " +download.error);
            yield return null;
        }
    }

    public void fInAppBillingIsSuccess(string detial, string receipt)
    {
        StartCoroutine(inAppBillingIsSuccess(detial, receipt));
    }
    /// <summary>
    /// Posts the purchase detail and receipt for verification, then stores the reply's status field
    /// in the static status.
    /// </summary>
    IEnumerator inAppBillingIsSuccess(string detial, string receipt)
    {
        // This local path hides the avatar cache field of the same name.
        string path = address + "/ios/kjyx/apple/purchase/verify/";
        string path1 = string.Empty;
        // Falls back to the device token from SendDeviceToken when uId is null.
        if (uId != null)
        {
            path1 = path + uId;
        }
        else
        {
            path1 = path + _token;
        }
        Debug.Log("path is : ---------------  : " + path1);
        WWWForm form = new WWWForm();
        form.AddField("detail", detial);
        form.AddField("receipt", receipt);
        if (pass == string.Empty)
        {
            form.AddField("pass", string.Empty);
        }
        else
        {
            form.AddField("pass", pass);
        }
        
        WWW download = new WWW(path1,form);
        yield return download;
        if (download.error != null)
        {
            Debug.Log("error is :"+ download.error);
            yield return null;
        }
        else
        {
            if (download.text != null)
            {
                Hashtable iHashTable = (Hashtable)MiniJSON.jsonDecode(download.text);
                foreach (DictionaryEntry de in iHashTable)
                {
                    if (object.Equals(de.Key, "status"))
                    {
                        status = de.Value.ToString();
                        Debug.Log("successful :" + status);
                    }
                }

            }
            else
            {
                yield return null;
            }
            
        }
    }
    public void fSetSlider(string sceneName, UISlider slider)
    {
        if (uId == string.Empty)
        {
            return;
        }
        StartCoroutine(SetSlider(sceneName, slider));
    }
    /// <summary>
    /// Fetches the player's rank in sceneName and shows it on the slider as the share of the field
    /// at or below that rank.
    /// </summary>
    IEnumerator SetSlider(string sceneName, UISlider slider)
    {
        WWW download = new WWW(address + "/kjyx_rank_" +sceneName+"/bestranks/" + uId);
        yield return download;
        if (download.error == null)
        {
            if (download.text != string.Empty)
            {
                Hashtable iHashtable = (Hashtable)MiniJSON.jsonDecode(download.text);
                foreach (DictionaryEntry de in iHashtable)
                {
                    AssignMapNature(de.Key, de.Value);
                }
                UserRankEntyty uRank = new UserRankEntyty(vScore, vTotal, vRank);
                // Value is (total - (rank - 1)) / total. Rank 1 of 100 gives 1.0, and rank 100 of
                // 100 gives 0.01.
                slider.value = ((float)(uRank.total - (uRank.rank - 1)) / uRank.total);
            }
            else
            {
                yield return null;
            }
            
        }
        else
        {
            print("get score is error, because -----------: " + download.error);
            yield return null;
        }
    }

    /// <summary>
    /// Only score, total and rank are parsed, with int.Parse, so a value that is not an integer
    /// throws. uId and other keys are ignored.
    /// </summary>
    private void AssignMapNature(object iKey, object iValue)
    {
        switch (iKey.ToString())
        {
            case "uId":
                break;
            case "score":
                vScore = int.Parse(iValue.ToString());
                break;
            case "total":
                vTotal = int.Parse(iValue.ToString());
                break;
            case "rank":
                vRank = int.Parse(iValue.ToString());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// rankName holds a one-digit, 1-based scene number at position 0 and level number at position
    /// 2. For example, "2-3" maps to vSceneList[1][2]. The stored score only ever rises.
    /// </summary>
    public void fManage(string rankName, int score)
    {
        int sceneIndex = int.Parse(rankName.Substring(0, 1)) - 1;
        int levelIndex = int.Parse(rankName.Substring(2, 1)) - 1;
        if (SceneMsg.instance.vSceneList[sceneIndex][levelIndex].vScore < score)
        {
            SceneMsg.instance.vSceneList[sceneIndex][levelIndex].vScore = score;
        }
    }
    


    /// <summary>
    /// Resets the completion counter before starting a new leaderboard load, even when there is no
    /// uId. It also replaces rankList, so entries from a previous load are dropped.
    /// </summary>
    public void fSendAllScored()
    {
        count = 0;
        if (uId == string.Empty)
        {
            return;
        }
        
        rankList = new Dictionary<int,List<UserRankEntyty>>();
        StartCoroutine(SendAllScored());
    }
    IEnumerator SendAllScored()
    {
        // Waits for the score post to finish before the rank request is sent.
        yield return StartCoroutine(SendScore("all", SceneMsg.instance.fGetTotalScore()));
        fGetScore("all");
    }
    public void fSendRecode(string scene, string content)
    {
        if (uId == string.Empty)
        {
            return;
        }
        StartCoroutine(SendRecode(scene, content));
    }
    /// <summary>
    /// Posts the content with pass to the operation-record endpoint for uId. The reply is only
    /// printed.
    /// </summary>
    IEnumerator SendRecode(string scene, string content)
    {
        WWWForm form = new WWWForm();
        form.AddField("pass", pass);
        form.AddField("content", content);
        WWW www = new WWW(address + "/kjyx/oprecord/" + uId, form);
        yield return www;
        if (www.error != null)
        {
            print ("SendRecode error is -------------------------" + www.error);
            yield return null;
        }
        else
        {
            print("SendRecode is success -------------------------------"+www.text);
        }
    }

    public void fGetNmodels(string fileName)
    {
        StartCoroutine(GetNmodels(fileName));
    }
    /// <summary>
    /// Stores the downloaded text in modelFile. Callers get no signal when it is set.
    /// </summary>
    IEnumerator GetNmodels(string fileName)
    {
        WWW download = new WWW(address + "/assets/nmodels/" + fileName);
        yield return download;
        if (download.error != null)
        {
            print("Download  Error ---- " + download.error);
            yield return null;
        }
        else
        {
            modelFile =download.text.ToString();
        }
    }
    public void fGetMoreRank(int start, int stop,int type)
    {
        Debug.Log("------------start:"+start+"----------stop:"+stop);
        StartCoroutine(GetMoreRank( start, stop,type));
    }

    /// <summary>
    /// Posts a start and stop range to the "all" ranking list endpoint. The reply is a JSON array
    /// of objects with uid, rank and score keys.
    /// </summary>
    IEnumerator GetMoreRank(int start, int stop,int type)
    {
        WWWForm form = new WWWForm();
        form.AddField("uid",uId);
        form.AddField("start", start);
        form.AddField("stop", stop);
        WWW download = new WWW(address + "/kjyx_rank_all/bestrankls",form);
        yield return download;
        if (download.error != null)
        {
            Debug.Log("--------------- download error is :"+download.error);
            yield return null;
        }
        else
        {
            if (download.text != string.Empty)
            {
                Debug.Log(download.text);
                // This local list hides the purchase-record list field.
                ArrayList list = MiniJsonExtensions.arrayListFromJson(download.text);
                // The count is stored before any entry is added to rankList, which the completion
                // check relies on.
                if (type == 0)
                {
                    vOneRankCount = list.Count;
                }
                else
                {
                    vWorldRankCount = list.Count;
                
                }
                for (int i = 0; i < list.Count; i++)
                {
                    UserRankEntyty rank = new UserRankEntyty();
                    Hashtable iHashTable = (Hashtable)list[i];
                    foreach (DictionaryEntry de in iHashTable)
                    {
                        GetMoreUserMessage(rank, de.Key, de.Value);
                    }
                    Debug.Log("------------uID:"+rank.uId);
                    // The profile request fills this same object, so the entry stored below gets
                    // its name and avatar when the reply comes in.
                    fGetUserInfoForUID(rank);
                    if (rankList.ContainsKey(type))
                    {
                        rankList[type].Add(rank);
                    }
                    else
                    {

                        rankList.Add(type, new List<UserRankEntyty>() { rank });
                    }
                }
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Copies uid, rank and score into the entry, and ignores other keys.
    /// </summary>
    private void GetMoreUserMessage(UserRankEntyty rank, object keys, object values)
    {
        switch (keys.ToString())
        {
            case "uid":
                rank.uId = values.ToString();
                break;
            case "rank":
                rank.rank = int.Parse(values.ToString());
                break;
            case "score":
                rank.score = int.Parse(values.ToString());
                break;
            default :
                break;
        }
    }

    public void fSendDeviceToken(string token)
    {
        StartCoroutine(SendDeviceToken(token));
    }

    /// <summary>
    /// Keeps the token for purchase verification and registers it with the server. A null uid or
    /// pass is sent as an empty field.
    /// </summary>
    IEnumerator SendDeviceToken(string token)
    {
        _token = token;
        WWWForm form = new WWWForm();
        if (uId == null)
        {
            form.AddField("uid", string.Empty);
        }
        else
        {
            form.AddField("uid", uId);
        }
        form.AddField("deviceToken", token);
        if (pass == null)
        {
            form.AddField("pass", string.Empty);
        }
        else
        {
            form.AddField("pass", pass);
        }
        WWW download = new WWW(address + "/ios/kjyx/apple/devicetoken", form);
        yield return download;
        if (download.error == null)
        {
            Debug.Log("send device token is success");
            yield return download; 
        }
        else
        {
            Debug.Log("error is " + download.error);
            yield return null;
        }
    }
    #region 头像 
    /// <summary>
    /// Loads from the cache file when one exists for the URL's hash code, otherwise downloads the
    /// image.
    /// </summary>
    public void SetAsyncImage(string url, UITexture showUi)
    {
        if (!System.IO.File.Exists(path + url.GetHashCode()))
        {
            StartCoroutine(DownloadImage(url, showUi));
        }
        else
        {
            StartCoroutine(LoadLocalImage(url, showUi));
        }
    }

    /// <summary>
    /// The image is cached as JPEG bytes only when there is no error. The texture is assigned
    /// either way.
    /// </summary>
    private IEnumerator DownloadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D image = www.texture;
        if (www.error == null)
        {
            byte[] pngData = image.EncodeToJPG();
            Debug.Log(path + url.GetHashCode());
            System.IO.File.WriteAllBytes(path + url.GetHashCode(), pngData);
        }
        texture.mainTexture = www.texture;
    }
    private IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        
        // The cache file is read through WWW with a file URL.
        string filePath = "file:///" + path + url.GetHashCode();
        Debug.Log("getting local image:" + filePath);
        WWW www = new WWW(filePath);
        yield return www;
        texture.mainTexture = www.texture;
    }
    #endregion
    #region 服务器记录
    /// <summary>
    /// Stores the order, marks that a record must be added, then fetches the existing records. The
    /// actual post is decided in getUserAuxinfo.
    /// </summary>
    public void fSetUserAuxinfo(string orderId, string productId, string productName, string state)
    {
        _orderId = orderId;
        _productId = productId;
        _productName = productName;
        _state = state;
        setInfo = true;
        fGetUserAuxinfo();
    }
    /// <summary>
    /// Posts the JSON record list for the given user, using iPass from GetUCUserInfo.
    /// </summary>
    IEnumerator SetUserAuxinfo(string userId,string message)
    {
        string serverPass = address + "/android/"+platformName+"/ginfo/kjyx/auxinfo/" + userId;
        WWWForm form = new WWWForm();
        form.AddField("pass", iPass);
        form.AddField("auxinfo", message);
        WWW www = new WWW(serverPass,form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is "+www.error);
            yield return null;
        }
        else
        {
            if (www.text != null)
            {
            }
            yield return www;
        }
    }
    /// <summary>
    /// Appends one record to the shared list and serializes {"auxinfo": list}. The posted JSON
    /// therefore carries the records last loaded by getUserAuxinfo plus this one.
    /// </summary>
    private string setMessageToJson(string orderId,string productId,string productName,string state)
    {
        Dictionary<string, string> dictMessage = new Dictionary<string, string>();
        dictMessage.Add("orderId", orderId);
        dictMessage.Add("productId", productId);
        dictMessage.Add("productName", productName);
        dictMessage.Add("state", state);
        list.Add(dictMessage);
        hash["auxinfo"] = list;
        string ss = MiniJsonExtensions.toJson(hash);
        return ss;
    }

    public void fGetUserAuxinfo()
    {
        StartCoroutine(getUserAuxinfo(userId));
    }

    /// <summary>
    /// Uses userId from GetUCUserInfo, so that reply must have arrived for the URL to name the
    /// user. After all records are scanned, the flags decide: a match only clears rePay, a pending
    /// record is posted, and otherwise AndroidBilling starts the payment.
    /// </summary>
    IEnumerator getUserAuxinfo(string userId)
    {
        string serverPass = address + "/android/"+platformName+"/goinfo/kjyx/auxinfo/" + userId;
        WWW www = new WWW(serverPass);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("--------------- download error is :" + www.error);
            yield return null;
        }
        else
        {
            if (www.text != null)
            {
                Debug.Log("text is -----:" + www.text);
                Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(www.text);
                foreach (DictionaryEntry de in hashtable)
                {
                    // After the loop, list holds the value of the last key in the reply.
                    list = (ArrayList)de.Value;
                }
                for (int i = 0; i <  list.Count; i ++)
                {
                    Hashtable iHash = (Hashtable)list[i];
                    foreach (DictionaryEntry de in iHash)
                    {
                        UserAuxinfo(de.Key, de.Value);
                    }
                }
                if (rePay)
                {
                    rePay = false;
                }
                else if (setInfo)
                {
                    setInfo = false;
                    string messageJson = setMessageToJson(_orderId, _productId, _productName, _state);
                    StartCoroutine(SetUserAuxinfo(userId, messageJson));
                }
                else
                {
                    AndroidBilling.instence.fPaying();
                }
            }
            else if (setInfo)
            {
                setInfo = false;
                string messageJson = setMessageToJson(_orderId, _productId, _productName, _state);
                StartCoroutine(SetUserAuxinfo(userId, messageJson));
            }
            else
            {
                AndroidBilling.instence.fPaying();
            }
        }
    }

    /// <summary>
    /// Called for every key of every record. Any value equal to the current product id or to the
    /// fixed id sets rePay, and every productId value is passed to InAppBilling.fUnlockProduct.
    /// </summary>
    private void UserAuxinfo(object iKey, object iValue)
    {
        if (_productId.Equals( iValue.ToString()) || iValue.ToString().Equals("com.teldelia.quanbujiesuoguanqia"))
        {
            rePay = true;
        }
        switch (iKey.ToString())
        {
            case "productName":
                break;
            case "orderId":
                break;
            case "productId":
                InAppBilling.fUnlockProduct(iValue.ToString());
                break;
            case "state":
                break;
            default:
                break;
        }
    }
    #endregion
    #region 获取UCUserInfo
    public void fGetUCUserInfo(string sid)
    {
        StartCoroutine(GetUCUserInfo(sid));
    }
    /// <summary>
    /// Fills userId and iPass from the login reply. The purchase-record requests use them.
    /// </summary>
    IEnumerator GetUCUserInfo(string sid)
    {
        string serverPath = address + "/android/uc/kjyx/applogin/" + sid;
        WWW www = new WWW(serverPath);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is ----" + www.error);
            yield return null;
        }
        else
        {
            
            if (www.text != null)
            {
                Hashtable iHashtable = (Hashtable)MiniJSON.jsonDecode(www.text);
                foreach (DictionaryEntry de in iHashtable)
                {
                    switch (de.Key.ToString())
                    {
                        case "uid":
                            userId = de.Value.ToString();
                            break;
                        case "pass":
                            iPass = de.Value.ToString();
                            break;
                        default :
                            break;
                    }
                }
            }
        }
    }
    #endregion
    #region 获取UC支付状态
    public void fGetUCPayState(string orderId)
    {
        StartCoroutine(GetUCPayState(orderId));
    }
    IEnumerator GetUCPayState(string orderId)
    {
        string serverPath = address + "/android/uc/kjyx/purchase/result/" + orderId;
        WWW www = new WWW(serverPath);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is ---- : " + www.error);
            yield return null;
        }
        else
        {
            if (www.text != null)
            {
                Hashtable iHashtable = (Hashtable)MiniJSON.jsonDecode(www.text);
            }
        }
    }
    #endregion
}
