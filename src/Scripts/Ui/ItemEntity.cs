/// <summary>
/// 场景选择的场景数据
/// </summary>
public class ItemEntity {

	//场景名
	public string name;

	//获得的星星数
	public int getStarNum;

	//星星总数
	public int starTotal;
}
