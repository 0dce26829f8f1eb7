/*
 * Sells three key packs through the store. Each button starts a purchase that names its result
 * method. A paid result credits keys and gold, saves, refreshes any open stage display, and
 * replaces this shop with a confirmation popup. Closing without buying unmutes the music instead.
 */
using UnityEngine;

/// <summary>
/// Key and gold shop: 210 keys, 450 keys with gold, 1500 keys with gold, bought in the store.
/// </summary>
public class UIShopKey : MonoBehaviour {

    public const int Gold450 = 1000;
    public const int Gold1500 = 5000;

    public void InitData()
    {
        NLabel desc = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/Desc");
        NTool.SetLabelStyle(desc, Locale.TextData(84));
    }

    public void OnClickKeys210Btn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.PurchaseProduct(SKU.ChargeKeys210, gameObject, @"OnResultKeys210");
    }

    public void OnClickKeys450Btn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.PurchaseProduct(SKU.ChargeKeys450AndGold, gameObject, @"OnResultKeys450");
    }

    public void OnClickKeys1500Btn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.PurchaseProduct(SKU.ChargeKeys1500AndGold, gameObject, @"OnResultKeys1500");
    }

    public void OnResultKeys210(bool bResult)     { if(bResult) Credit(210, 0); }
    public void OnResultKeys450(bool bResult)     { if(bResult) Credit(450, Gold450); }
    public void OnResultKeys1500(bool bResult)    { if(bResult) Credit(1500, Gold1500); }

    /// <summary>
    /// Runs only for a paid result. For example, the 450 pack adds 450 keys and 1000 gold. A failed
    /// purchase does nothing here, so the shop stays open.
    /// </summary>
    private void Credit(int iKeys, int iGolds)
    {
        PlayerInfo.m_Keys += iKeys;
        PlayerInfo.m_Golds += iGolds;
        PlayerInfo.Save();

        // The stage window may be absent. The display is updated only when it is found, and the
        // saved totals stand either way.
        UIStage stage = NTool.GetScript<UIStage>("UIStage");
        if(stage != null)
        {
            stage.UpdateKey();
            stage.UpdateGold();
        }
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
