using Data = VELMENEX.DevKit.PlayerSetting.IAP.Data;

namespace VELMENEX.DataManager
{
    /// <summary>
    /// The store's products. Restored purchases are told apart by name.
    /// </summary>
    public static class Product
    {
        /// <summary>No ads (Shop, the -1 button).</summary>
        public static Data _Remove_Ads = Make("Remove_Ads");

        /// <summary>240 coins, 0.99.</summary>
        public static Data _Package_Coins_A = Make("Package_Coins_A");

        /// <summary>720 coins, 2.99.</summary>
        public static Data _Package_Coins_B = Make("Package_Coins_B");

        /// <summary>1320 coins, 4.99.</summary>
        public static Data _Package_Coins_C = Make("Package_Coins_C");

        /// <summary>2880 coins, 9.99.</summary>
        public static Data _Package_Coins_D = Make("Package_Coins_D");

        /// <summary>6240 coins, 19.99.</summary>
        public static Data _Package_Coins_E = Make("Package_Coins_E");

        /// <summary>18000 coins, 49.99.</summary>
        public static Data _Package_Coins_F = Make("Package_Coins_F");

        /// <summary>The one-time sale pack of 960 coins, 1.99 (Shop and Package screens).</summary>
        public static Data _Sale_Package = Make("Sale_Package");

        /// <summary>Theme 5 with no ads (the timed theme offer).</summary>
        public static Data _theme_gift = Make("theme_gift");

        /// <summary>Theme 5 alone (the offer without sale).</summary>
        public static Data _theme_steam_punk = Make("theme_steam_punk");

        static Data Make(string name)
        {
            Data data = new Data();
            data.id = "com.example.wordgame." + name.ToLowerInvariant();
            data.name = name;
            return data;
        }
    }
}
