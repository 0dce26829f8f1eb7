/*
 * Sells a full stamina bar through the store. A paid result fills stamina to the maximum, saves,
 * updates any open stage display, and replaces this shop with a confirmation popup. An unpaid
 * result leaves the shop open.
 */
using UnityEngine;

/// <summary>
/// Stamina shop: a full stamina bar, bought in the store.
/// </summary>
public class UIShopStamina : MonoBehaviour {

    public void InitData()
    {
        NLabel desc = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/Desc");
        NTool.SetLabelStyle(desc, Locale.TextData(85));
    }

    public void OnClickBuyBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.PurchaseProduct(SKU.ChargeFullStamina, gameObject, @"OnResultChargeFullStamina");
    }

    public void OnResultChargeFullStamina(bool bResult)
    {
        if(!bResult)
            return;

        PlayerInfo.m_Stamina = PlayerInfo.m_MaxStaminaCount;
        PlayerInfo.Save();

        // The stage window may be absent; the saved stamina stands either way.
        UIStage stage = NTool.GetScript<UIStage>("UIStage");
        if(stage != null)
            stage.UpdateStamina(Env.UnitStaminaTime);

        Destroy(gameObject);
        Scene.OnCreate_UIPopup(ePopupType.Shop);
    }

    public void OnClickCloseBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Destroy(gameObject);
        Scene.m_BGMObj.MuteBGM(false);
    }
}
