/// <summary>
/// Plain data for one ranking entry. Every constructor with parameters sets score, total and rank,
/// and one also sets uId and img. No constructor sets userName.
/// </summary>
public class UserRankEntyty {


	public string uId;
	public string img;
	public string userName;
	public int score;
	public int total;
	public int rank;


	public UserRankEntyty(int score,int total,int rank){
		this.score = score;
		this.total = total;
		this.rank = rank;

	}


	public UserRankEntyty(string uid,string img,int score,int total,int rank){
		this.uId = uid;
		this.img = img;
		this.score = score;
		this.total = total;
		this.rank = rank;
		
	}


	public UserRankEntyty(){
	
	
	}

}
