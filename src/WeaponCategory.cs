using System.Collections.Generic;

namespace SampleServerCommunicationClient.Bo
{
    public class WeaponCategory
    {
        public Dictionary<string, List<WeaponInfo>> weaponList;
    }
}
