/// <summary>
/// 辣椒数量 --- 罐子的内辣椒数量
/// </summary>
public struct ChiliEntity
{

	//  辣椒ID
	public int chiliID;

	//  辣椒数
	public int chiliNum;

	//  构造函数
	public ChiliEntity(int chiliID,int chiliNum)
	{
		this.chiliID = chiliID;
		this.chiliNum = chiliNum;
	}	
}
