/// <summary>
/// Holds one daily quest in settable fields: its texts, its current progress against the required
/// amount, a reward given as item and count, and its state, ad flag, type and image path.
/// </summary>
public class DailyQuestClass {
    public class Reward {
        public int count;
        public int item;
    }

    public int id { get; set; }
    public string questName { get; set; }
    public string info { get; set; }
    public int currentProgress { get; set; }
    public int requireProgress { get; set; }
    public Reward reward { get; set; }
    public int questState { get; set; }
    public bool isWatchAD { get; set; }
    public int funcType { get; set; }
    public string imagePath { get; set; }
}
