using UnityEngine;

/// <summary>
/// Offered when no pair is left and no refresh item is held: buy refresh items and reshuffle the
/// board, or give up and go to game over.
/// </summary>
public class UIRefresh : MonoBehaviour {

    public const int RefreshItems = 3;

    public void InitData()
    {
        NLabel desc = (NLabel)NTool.GetChildComponent(gameObject, @"Bg/Desc");
        NTool.SetLabelStyle(desc, Locale.TextData(23));
    }

    public void OnClickBuyBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.PurchaseProduct(SKU.ChargeRefreshItem, gameObject, @"OnResultChargeRefreshItem");
    }

    // A failed purchase leaves this window open, as the time charge does.
    public void OnResultChargeRefreshItem(bool bResult)
    {
        if(bResult)
        {
            PlayerInfo.AddItem((int)eItemBlock.Refresh, RefreshItems);
            PlayerInfo.Save();
            Scene.m_PlayWnd.OnUpdateRefreshItem();
            Destroy(gameObject);
            Scene.OnCreate_UIPopup(ePopupType.Refresh);
        }
    }

    public void OnClickNextBtn()
    {
        Scene.m_SoundEffectObj1.PlayClick();
        Destroy(gameObject);
        Scene.OnCreate_UIGameOver();
    }
}
