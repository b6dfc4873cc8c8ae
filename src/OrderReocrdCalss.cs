/// <summary>
/// 提现记录定义
/// </summary>
public class OrderReocrdCalss
{
    public string name{ get; set; }

    public string productId { get; set; }

    public string time { get; set; }

    public float reward { get; set; }

    public int stateCode { get; set; }
    /// <summary>
    /// Computed on each read from stateCode.
    /// </summary>
    public string state {
        get
        {
            return GetStateText();
        }
    }

    string GetStateText(){
		// Code 0 gives the under-review text, code 1 the withdrawal-success text, and any other
		// code an empty string.
		if (stateCode == 0) return "审核中";
		if (stateCode == 1) return "提现成功";
			return "";
	}
}
