/*
 * Button handler for an activity entry. It reads a number from the end of the object's name, opens
 * the matching activity screen, and then hides the activity panel. Entries 1 and 5 also need the
 * unlock level of ModeGroup[1] to be at least 11; otherwise a dialog message appears and the panel
 * stays open.
 */
using System;
using UnityEngine;

public class SpringActivityEvent : MonoBehaviour
{
    public SpringActivityEvent()
    {
    }

    public void EnterActivity()
    {
        // Example: a name ending in "_3" gives 3. A name with no underscore is parsed whole, and a
        // non-numeric suffix makes int.Parse throw. Indices outside 1 to 5 do nothing.
        int activityIndex = int.Parse(base.transform.name.Substring(base.transform.name.LastIndexOf("_") + 1));
        switch (activityIndex)
        {
            case 1:
            {
                if (SaveManager.Instance.ModeGroup[1].GetUnlockLevel() >= 11)
                {
                    this.EnterAchivementActivity();
                    this.CloseActivity();
                }
                else
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "通关第二章可参与活动!", false, 0);
                }
                break;
            }
            case 2:
            {
                this.EnterDragonGunActivity();
                this.CloseActivity();
                break;
            }
            case 3:
            {
                this.EnterCostRmbActivity();
                this.CloseActivity();
                break;
            }
            case 4:
            {
                this.EnterBuyGunActivity();
                this.CloseActivity();
                break;
            }
            case 5:
            {
                if (SaveManager.Instance.ModeGroup[1].GetUnlockLevel() >= 11)
                {
                    this.EnterScarActivity();
                    this.CloseActivity();
                }
                else
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "通关第二章可参与活动!", false, 0);
                }
                break;
            }
        }
    }

    private void CloseActivity()
    {
        // Hides the fifth ancestor, so this object must sit exactly that deep under the panel.
        base.transform.parent.parent.parent.parent.parent.gameObject.SetActive(false);
    }

    private void EnterScarActivity()
    {
        MainFunc.gotoRankPowerStage();
    }

    private void EnterAchivementActivity()
    {
        MainFunc.gotoRank();
    }

    private void EnterDragonGunActivity()
    {
        MainFunc.GotoShopGood(GameDefine.EN_GoodType.GoodWeapen, BuyManager.EN_KindType.e_DRAGON);
    }

    private void EnterBuyGunActivity()
    {
        MainFunc.GotoShopGood(GameDefine.EN_GoodType.GoodPresent, BuyManager.EN_KindType.e_NewSpringGift);
    }

    private void EnterCostRmbActivity()
    {
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodDiamond);
    }

    public void RefreshUI()
    {
    }
}
