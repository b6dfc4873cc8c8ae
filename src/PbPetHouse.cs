//宠物屋
public class PsPetHouse
{
    public int petStateCode { get; set; }

    public int remainingFeedTimes { get; set; }

    /// <summary>
    /// 防御倒计时
    /// </summary>
    public int defenseEndCountDown { get; set; }
}

//获取宠物屋
public class CsGetPetHouse
{
}

//获取宠物屋返回
public class ScGetPetHouse
{
    /// <summary>
    /// The buy and feed replies return the same whole PsPetHouse as this fetch reply, including
    /// feed count and defense countdown.
    /// </summary>
    public PsPetHouse petHouse { get; set; }
}

//买一只宠物
public class CsBuyPet
{
}

//买一只宠物返回
public class ScBuyPet
{
    public PsPetHouse petHouse { get; set; }
}

//购买口粮投喂宠物
public class CsFeedPetFood
{
}

//购买口粮投喂宠物返回
public class ScFeedPetFood
{
    public PsPetHouse petHouse { get; set; }
}
