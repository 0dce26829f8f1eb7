/*
 * Lights nine letter panels as matching items are collected, and runs a bonus sequence once all
 * nine are lit. Awake and InitItem set each panel's visibility from the player's counts for item
 * ids 1 to 9, and SetItem records a collected item and lights its panel. When every panel shows,
 * BonusTime pauses the game, combo and timer, opens the start window and plays each letter's pop
 * and effect in turn. The end of the last effect clears the bonus items and all blocks, and the
 * block-clear callback turns remaining time into gold and starts the bonus stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Bonus : MonoBehaviour
{
    private bool          m_isBonus;
    /// <summary>
    /// The three arrays are parallel: slot k holds the panel, its scale animation and its effect
    /// sprite for item id k+1.
    /// </summary>
    private NPanel[]      m_ImgObj = new NPanel[9];
    private NAnimateScale[] m_Anim = new NAnimateScale[9];
    private NSprite[]     m_Sprite = new NSprite[9];
    
    void Awake() 
    {
        // Child object names in slot order: slot k is found under names[k], and its effect sprite
        // under names[k] + "/Effect".
        string[] names = new string[]{"B","O","N","U","S","T","I","M","E"};
        
        // Item ids run from 1 to 9 while the arrays run from 0 to 8, hence i-1 throughout; a count
        // of zero hides the slot.
        for( int i=1 ; i<=9 ; i++ )
        {
            m_ImgObj[i-1] = (NPanel)NTool.GetChildComponent(gameObject, names[i-1]);
            m_Anim[i-1] = m_ImgObj[i-1].GetComponent<NAnimateScale>();
            m_Sprite[i-1] = (NSprite)NTool.GetChildComponent(gameObject, string.Format("{0}/Effect", names[i-1]));
            if( PlayerInfo.GetItemCount(i)>0 )
            {
                m_ImgObj[i-1].show = true;
            }
            else
            {
                m_ImgObj[i-1].show = false;
            }            
        }
        // Only the ninth effect reports its end. EnumeratorBonusTime starts the effects in slot
        // order, so this is the last one started, and its end begins the block clear.
        m_Sprite[8].SetNotify(gameObject, "OnAnimateEndBonusEffect");
    }
    
    /// <summary>
    /// Brings every panel back in line with the stored item counts, the same way Awake does,
    /// without playing any animation.
    /// </summary>
    public void InitItem()
    {
        for( int i=1 ; i<=9 ; i++ )
        {
            if( PlayerInfo.GetItemCount(i)>0 )
            {
                m_ImgObj[i-1].show = true;
            }
            else
            {
                m_ImgObj[i-1].show = false;
            }            
        }
    }
    
    /// <summary>
    /// The item is counted even outside B..E; only those ids light a letter and play its pop
    /// animation.
    /// </summary>
    public void SetItem(eItemBlock item)
    {
        PlayerInfo.AddItem((int)item, 1);
            
        // The pop plays only when a panel goes from hidden to shown, so a repeated item raises the
        // count without replaying it.
        if( eItemBlock.B<=item && item<=eItemBlock.E && m_ImgObj[(int)item-1].show==false )
        {
            m_ImgObj[(int)item-1].show = true;
            m_Anim[(int)item-1].Play();
        }
        
        // Returns at the first hidden panel, so BonusTime runs only when all nine show, whichever
        // item completed the set.
        for( int i=0 ; i<m_ImgObj.Length ; i++ )
        {
            if( m_ImgObj[i].show==false )
            {
                return;
            }
        }
       
        BonusTime();
    }

	/// <summary>
	/// Bonus items are cleared first. The game is then asked to clear the stage's blocks and to
	/// call OnClearAllBlocksOfStage on this object when it is done.
	/// </summary>
	public void OnAnimateEndBonusEffect() {
        PlayerInfo.ClearBonusItem();
        Scene.m_PlayWnd.m_Game.ClearAllBlocksOfStage(gameObject, "OnClearAllBlocksOfStage");
	}
    
    public void OnClearAllBlocksOfStage()
    {
		// The remaining time is stored and its gold value is added to the round's gains before the
		// bonus stage starts.
		PlayerInfo.m_RemainTime = Scene.m_PlayWnd.GetRemainTime();
		PlayerInfo.m_GainGolds +=  Util.ComputeRemainTimeToGold(PlayerInfo.m_RemainTime);
		
        // 보너스 스테이지로 이동
        Scene.OnStartBonusStage();
        m_isBonus = false;
    }
    
    public bool isBonus() { return m_isBonus; }
    
    public void BonusTime()
    {
        // Set before the pauses, so isBonus reports true for the whole sequence until
        // OnClearAllBlocksOfStage clears it.
        m_isBonus = true;

		Scene.m_PlayWnd.m_Game.SetPause(true);
		Scene.m_PlayWnd.PauseCombo();
		Scene.m_PlayWnd.PauseTimer();
        NTool.CreateWindow("Prefab/GUI/UIStartBonusStage");
        
        StartCoroutine( EnumeratorBonusTime() );
    }
    
    IEnumerator EnumeratorBonusTime()
    {   
        // After 1.2 s the slots are revealed one by one, 0.3 s apart, so the ninth starts 1.2 + 8
        // × 0.3 = 3.6 s after BonusTime.
        yield return new WaitForSeconds(1.2f);

        for( int i=0 ; i<m_Anim.Length ; i++ )
        {
            m_ImgObj[i].show = true;
			m_Anim[i].Play();
			
            m_Sprite[i].show = true;
            m_Sprite[i].drawIndex = 1;
            m_Sprite[i].Play();
            yield return new WaitForSeconds(0.3f);
        }
    }
}
