
/*
 * Defines two warehouse item shapes: WareHouseItemClass stores its name directly, while
 * WareHouseItem reads its name from the attached PropDef.
 */
namespace TinyFarm.WareHouse
{
    public class WareHouseItemClass
    {
        public int id { get; set; }
        public string name { get; set; }
        public string spritePath { get; set; }
        public int count { get; set; }
    }

    public class WareHouseItem
    {
        public int id { get; set; }
        /// <summary>
        /// Null until propDef is set, for example when no definition matched the id.
        /// </summary>
        public string name
        {
            get
            {
                if (propDef != null)
                    return propDef.name;

                return null;
            }
        }

        public string spritePath { get; set; }
        public int count { get; set; }
        public PropDef propDef { get; set; }
    }
}
