/*
 * Plays a random Animator state every vPlayTime seconds, with an optional clip from audioName. The
 * clip is muted if SceneMsg.instance.vSound is off at Start.
 */
using UnityEngine;
using System.Collections;

public class PeperChapterUiItem : MonoBehaviour {
    public string[] action_index = { "walk","Idel1","Idel2","Idel3"};
    public string[] audioName;
    private Animator vAni;
    private AudioSource vAdio;
    private float vPlayTime = 10;

	void Start () {

        vAni = GetComponent<Animator>();
        vAdio = GetComponent<AudioSource>();
        if (vAdio != null)
        { 
            if(SceneMsg.instance.vSound)
                vAdio.volume = 1;
            else
                vAdio.volume = 0;
        }
        StartCoroutine(IE_aniRender());	
	}
	
    IEnumerator IE_aniRender()
    {
        while (true)
        {            
            // The integer Random.Range excludes the top value, so the four default names give 0 to
            // 3. audioName needs at least as many entries.
            int _i = Random.Range(0, action_index.Length);
            vAni.Play(action_index[_i]);
            // An entry of one character or fewer stops the audio instead of playing a clip.
            if (vAdio != null && audioName[_i].Length > 1)
            {
                vAdio.clip = SoundControl.instance.fLoadEffectClip(audioName[_i], "Audio/bonusaudio/");
                // All four default names match this test, so their clips loop until the next pick.
                if (action_index[_i] == "walk" || action_index[_i].StartsWith("Idel"))
                    vAdio.loop = true;
                else
                    vAdio.loop = false;
                vAdio.Play();
            }
            else if (vAdio != null) {
                vAdio.Stop();
            }

            yield return new WaitForSeconds(vPlayTime);
        }
    }
}
