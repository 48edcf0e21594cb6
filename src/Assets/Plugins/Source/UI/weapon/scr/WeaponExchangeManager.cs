/*
 * Maps a weapon's star rating to an exchange purchase kind, and moves a gun's level onto another
 * gun after an exchange. ExchangeNewGun builds "weaponId_star" keys for both guns and reads the
 * level of the gun being given up. It then passes both to Exchange, which writes them through
 * GunLevelManager.
 */
using UnityEngine;

public class WeaponExchangeManager : SingletonCS<WeaponExchangeManager>
{
    public WeaponExchangeManager() { }

    /// <summary>
    /// Stars 1 to 3 share the three-star kind. Any value outside 1 to 6, such as 0 or 7, falls back
    /// to the six-star kind.
    /// </summary>
    public BuyManager.EN_KindType GetPayIDByStar(int star)
    {
        switch (star)
        {
            case 1:
            case 2:
            case 3:
                return BuyManager.EN_KindType.e_ThreeStarExchange;
            case 4:
                return BuyManager.EN_KindType.e_FourStarExchange;
            case 5:
                return BuyManager.EN_KindType.e_FiveStarExchange;
            case 6:
                return BuyManager.EN_KindType.e_SixStarExchange;
        }
        return BuyManager.EN_KindType.e_SixStarExchange;
    }

    public void ExchangeNewGun(int exWpID,int cgWpID)
    {
        GunData exGunData = GunDataManager.Instance.GetGunDataByWeaponID(exWpID);
        GunData cgGunData = GunDataManager.Instance.GetGunDataByWeaponID(cgWpID);

        string exStarId = exGunData.WeaponID + "_" + exGunData.WeaponStar;
        string cgStarId = cgGunData.WeaponID + "_" + cgGunData.WeaponStar;

        int level = (int)WeaponDataManager.instance.GetParts(exGunData.WeaponID).m_gunLevel;

        Exchange(exStarId, level,cgStarId);
    }

    /// <summary>
    /// The old gun is reset to level 1 first and the new one set second. If both keys are equal,
    /// the second write wins and the gun keeps the carried level.
    /// </summary>
    private void Exchange(string oldWpStarID,int level ,string newWpStarID)
    {
        GunLevelManager.Instance.SetGunLevel(oldWpStarID, 1);
        GunLevelManager.Instance.SetGunLevel(newWpStarID, level);
    }
}
