/*
 * Plays a short attack lunge for a unit. SetActionState stores the state and a completion
 * callback, and Update steps AttAnimation each frame while TimeSchedule reports no time-out. The
 * lunge moves 15 units up and to the right, returns to the recorded position, then sets the state
 * to None and calls the callback. Att is the only state that animates here.
 */
using UnityEngine;

public class InvasionActionAnimation : MonoBehaviour
{

    private FightState ActionState;

    private HeroInfo hero = PlayerData.Me.GetHero();

    public event FightActiveCallbackDelegate FightActiveEvent;

    private bool IsAtt = false;

    /// <summary>
    /// Holds the rest position captured at the start of a lunge; Vector2.zero means not recorded
    /// yet.
    /// </summary>
    private Vector2 OldPosition = Vector2.zero;


    void Start()
    {
    }

    /// <summary>
    /// 外部调用    
    /// </summary>
    public void SetActionState(FightState StateID, int AttDirection, FightActiveCallbackDelegate callback)
    {
        ActionState = StateID;

        // Plain assignment replaces any earlier callback.
        FightActiveEvent = callback;
    }

    /// <summary>
    /// 攻击动画
    /// </summary>
    void AttAnimation()
    {
        if (!IsAtt)
        {
            if (OldPosition == Vector2.zero)
            {
                OldPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
            }

            // The diagonal is about 21.2 units, so at 200 units per second each leg takes roughly
            // 0.11 seconds.
            Vector2 StartPosition = new Vector2(OldPosition.x + 15, OldPosition.y + 15);
            Vector2 moveDir = (OldPosition - StartPosition).normalized;
            float m_MoveMoveSpeeds = 200f;
            Vector2 NewPosition = new Vector2(transform.localPosition.x, transform.localPosition.y) - moveDir * m_MoveMoveSpeeds * Time.deltaTime;

            float nowDistance = GetSceneInfo.GetDistance(transform.localPosition, StartPosition);
            float newDistance = GetSceneInfo.GetDistance(NewPosition, StartPosition);

            // When a step would not bring it closer, the object snaps to the lunge point, and
            // IsAtt switches to the return leg.
            if (nowDistance > newDistance)
            {
                transform.localPosition = NewPosition;
            }
            else
            {
                transform.localPosition = StartPosition;
                IsAtt = true;
            }
        }
        else
        {
            Vector2 TargetPosition = OldPosition;
            Vector2 DeparturePosition = transform.localPosition;

            Vector2 moveDir = (DeparturePosition - TargetPosition).normalized;
            float m_MoveMoveSpeeds = 200f;
            Vector2 NewPosition = DeparturePosition - moveDir * m_MoveMoveSpeeds * Time.deltaTime;

            float nowDistance = GetSceneInfo.GetDistance(DeparturePosition, TargetPosition);
            float newDistance = GetSceneInfo.GetDistance(NewPosition, TargetPosition);

            if (nowDistance > newDistance)
            {
                transform.localPosition = NewPosition;
            }
            else
            {
                transform.localPosition = TargetPosition;
                transform.localPosition = OldPosition;
                // Clearing the mark and the flag lets the next attack record a fresh start.
                OldPosition = Vector2.zero;
                IsAtt = false;
                ActionState = FightState.None;
                if (FightActiveEvent != null)
                {
                    FightActiveEvent();
                }
            }

        }

    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            if (ActionState == FightState.Att)
            {
                AttAnimation();
            }
        }
    }

}
