/*
 * Store view that hides the cross-promo while it is open. On hide, it brings the cross-promo back
 * only when the state machine is in MAIN_MENU, so closing in any other phase leaves it hidden.
 */
using UnityEngine;
using Dalmevan.LevelViews;

public class IAPView : View<IAPView> 
{
    public override void Show()
    {
        base.Show();
        DalmevanSauce.HideCrossPromo();
    }

    public void OnClose()
    {
        Hide();
    }

    public override void Hide()
    {
        base.Hide();

        if(m_FsmManager.currentPhase == GamePhase.MAIN_MENU)
        {
            DalmevanSauce.ShowCrossPromo(null, null);
        }
    }
}
