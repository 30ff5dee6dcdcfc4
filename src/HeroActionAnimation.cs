/*
 * Drives simple per-frame fight animations for one UI unit, whose behaviour depends on the
 * object's name (Hero, Pet, or anything else as the opponent). Callers set a FightState and a
 * completion callback through SetActionState. Update then runs the matching animation each frame
 * while TimeSchedule reports no time-out. Each animation that finishes sets the state to None and
 * invokes the callback once, which tells the caller it can start the next step. Movement
 * animations remember their starting point in fields, using Vector2.zero to mean "not yet
 * recorded", and snap to the end point once the next step would no longer bring them closer.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroActionAnimation : MonoBehaviour
{

    /// <summary>
    /// Holds the current animation; None, or any state Update does not handle, leaves the object
    /// still.
    /// </summary>
    private FightState ActionState;

    /// <summary>
    /// A value of 1 or 2 moves FightPosition to a fixed spot when moving into the fight; other
    /// values keep the position set in Start.
    /// </summary>
    private int m_AttTarget;

    private bool IsAccuracy;//默认命中

    private int AttMonsterID;

    /// <summary>
    /// Records the position where the current move began, which fixes the move direction for the
    /// whole trip; Vector2.zero means not recorded yet.
    /// </summary>
    private Vector2 MoveStartPostion;

    private Vector2 FightPosition = new Vector2();

    private Vector2 StartPostion = new Vector2();

    private HeroInfo hero = PlayerData.Me.GetHero();

    public event FightActiveCallbackDelegate FightActiveEvent;

    private bool IsAtt = false;

    /// <summary>
    /// Stores the resting position before an attack lunge, which is restored when the lunge ends.
    /// </summary>
    private Vector2 OldPosition = Vector2.zero;

    private bool IsMiss = false;

    /// <summary>
    /// Stores the resting position before a miss sidestep, which is restored at its end.
    /// </summary>
    private Vector2 OldMissPosition = Vector2.zero;

    /// <summary>
    /// Counts the degrees turned so far in OtherEventHeroAttAnimation.
    /// </summary>
    private float RationNum = 0f;

    void Start()
    {
        // Home and fight positions depend on the object's name, and anything other than Hero or
        // Pet gets the opponent's positions. Hero also lifts its Hp bar to half its height plus 10
        // from centre, which puts it 10 units above its top edge.
        if (transform.name == "Hero")
        {
            StartPostion = new Vector2(-129, -75);
            FightPosition = new Vector2(10, 45);
            transform.FindChild("Hp").localPosition = new Vector3(0, transform.GetComponent<RectTransform>().sizeDelta.y / 2 + 10);
        }
        else if (transform.name == "Pet")
        {
            StartPostion = new Vector2(6, -210);
            FightPosition = new Vector2(10, 45);
        }
        else
        {
            StartPostion = new Vector2(120, 45);
            FightPosition = new Vector2(-15, -75);
        }
    }

    // 外部调用
    public void SetActionState(FightState StateID, int AttTarget, int MonsterID, FightActiveCallbackDelegate callback, bool Accuracy = true)
    {
        AttMonsterID = MonsterID;

        m_AttTarget = AttTarget;

        ActionState = StateID;

        // Plain assignment replaces any earlier callback, so only the latest caller is notified.
        FightActiveEvent = callback;

        IsAccuracy = Accuracy;
    }

    //移动到战斗位置动画
    void MoveToFightPosition()
    {
        if (MoveStartPostion == Vector2.zero)
        {
            MoveStartPostion = new Vector2(transform.localPosition.x, transform.localPosition.y);
        }
        Vector2 StartPosition = transform.localPosition;

        if (m_AttTarget == 1)
        {
            FightPosition = new Vector2(-15, -75);
        }
        else if (m_AttTarget == 2)
        {
            FightPosition = new Vector2(120, -210);
        }

        Vector2 TargetPosition;
        if (ActionState == FightState.GoToFightPosition)
        {
            TargetPosition = FightPosition;
        }
        else
        {
            TargetPosition = StartPostion;
        }

        // The direction comes from the recorded start, not the current position, so it stays fixed
        // for the whole trip. At 900 units per second and 60 frames per second, each step is about
        // 15 units.
        Vector2 moveDir = (MoveStartPostion - TargetPosition).normalized;
        float m_MoveMoveSpeeds = 900f;
        Vector2 NewPosition = StartPosition - moveDir * m_MoveMoveSpeeds * Time.deltaTime;

        float nowDistance = GetSceneInfo.GetDistance(StartPosition, TargetPosition);
        float newDistance = GetSceneInfo.GetDistance(NewPosition, TargetPosition);

        // Once a step would not bring it closer, the object is placed on the target instead of
        // overshooting, and the start mark is cleared for the next move.
        if (nowDistance > newDistance)
        {
            transform.localPosition = NewPosition;
        }
        else
        {
            transform.localPosition = TargetPosition;
            MoveStartPostion = Vector2.zero;
            if (ActionState == FightState.GoToFightPosition)
            {
                // Arrival at the fight position chains straight into the attack without a
                // callback; only the trip back home invokes the callback.
                ActionState = FightState.Att;
            }
            else
            {
                ActionState = FightState.None;
                if (FightActiveEvent != null)
                {
                    FightActiveEvent();
                }
            }
        }
    }

    void AttAnimation()
    {
        if (!IsAtt)
        {
            if (OldPosition == Vector2.zero)
            {
                // The rest position is recorded once per attack, and the attack sound plays at the
                // same moment: type 1 for Hero, 3 for Monster and 2 for anything else.
                OldPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);

                int AudioType = 0;

                if (transform.name == "Hero")
                    AudioType = 1;
                else if (transform.name == "Monster")
                    AudioType = 3;
                else
                    AudioType = 2;
                if (FightEventPanel.Me != null)
                    FightEventPanel.Me.AttAudio(AudioType);
            }

            Vector2 StartPosition;
            // The lunge point is 15 units up and 15 to the right, or to the left for Monster. The
            // diagonal is about 21.2 units, so at 200 units per second each way takes roughly 0.11
            // seconds.
            if (transform.name != "Monster")
                StartPosition = new Vector2(OldPosition.x + 15, OldPosition.y + 15);
            else
                StartPosition = new Vector2(OldPosition.x - 15, OldPosition.y + 15);

            Vector2 moveDir = (OldPosition - StartPosition).normalized;
            float m_MoveMoveSpeeds = 200f;
            Vector2 NewPosition = new Vector2(transform.localPosition.x, transform.localPosition.y) - moveDir * m_MoveMoveSpeeds * Time.deltaTime;

            float nowDistance = GetSceneInfo.GetDistance(transform.localPosition, StartPosition);
            float newDistance = GetSceneInfo.GetDistance(NewPosition, StartPosition);

            if (nowDistance > newDistance)
            {
                transform.localPosition = NewPosition;
            }
            else
            {
                transform.localPosition = StartPosition;
                // Setting IsAtt switches to the return phase, so the following frames move back to
                // OldPosition.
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
                // Clearing OldPosition and IsAtt readies both for the next attack.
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

    void MissAnimation()
    {
        if (!IsMiss)
        {
            if (OldMissPosition == Vector2.zero)
            {
                OldMissPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
            }

            Vector2 StartPosition;
            // The sidestep is 30 units to the left, or to the right for Monster. At 120 units per
            // second, each way takes 0.25 seconds.
            if (transform.name != "Monster")
                StartPosition = new Vector2(OldMissPosition.x - 30, OldMissPosition.y);
            else
                StartPosition = new Vector2(OldMissPosition.x + 30, OldMissPosition.y);
            
            Vector2 moveDir = (OldMissPosition - StartPosition).normalized;
            float m_MoveMoveSpeeds = 120f;
            Vector2 NewPosition = new Vector2(transform.localPosition.x, transform.localPosition.y) - moveDir * m_MoveMoveSpeeds * Time.deltaTime;

            float nowDistance = GetSceneInfo.GetDistance(transform.localPosition, StartPosition);
            float newDistance = GetSceneInfo.GetDistance(NewPosition, StartPosition);

            if (nowDistance > newDistance)
            {
                transform.localPosition = NewPosition;
            }
            else
            {
                transform.localPosition = StartPosition;              
                IsMiss = true;
            }
        }
        else
        {
            Vector2 TargetPosition = OldMissPosition;
            Vector2 DeparturePosition = transform.localPosition;

            Vector2 moveDir = (DeparturePosition - TargetPosition).normalized;
            float m_MoveMoveSpeeds = 120f;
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
                transform.localPosition = OldMissPosition;
                // This reset lets the next miss record a fresh rest position.
                OldMissPosition = Vector2.zero;
                IsMiss = false;
                ActionState = FightState.None;
                if (FightActiveEvent != null)
                {
                    FightActiveEvent();
                }
            }

        }
    }

    //野外遭遇战英雄攻击动画
    void OtherEventHeroAttAnimation()
    {
        Transform image = transform.FindChild("Image");

        // An inactive Image marks the first frame: the image is shown, set to 330 degrees, and the
        // counter is zeroed.
        if (!image.gameObject.activeSelf)
        {
            image.gameObject.SetActive(true);
            image.localEulerAngles = new Vector3(0, 0, 330);
            RationNum = 0;
        }
        int m_RotationSpeed = 80;

        // The image turns 80 degrees per second until 50 degrees have been added, which takes
        // about 0.625 seconds and ends near 20 degrees.
        if (RationNum < 50)
        {
            RationNum += m_RotationSpeed * Time.deltaTime;
            image.localEulerAngles = new Vector3(0, 0, image.localEulerAngles.z + m_RotationSpeed * Time.deltaTime);
        }
        else
        {
            image.gameObject.SetActive(false);
            ActionState = FightState.None;
            if (FightActiveEvent != null)
            {
                FightActiveEvent();
            }
        }
    }

    //野外遭遇战怪物攻击动画
    void OtherEventMonsterAttAnimation()
    {
        // This animation finishes in the same frame it starts: there is no motion, only the
        // callback.
        ActionState = FightState.None;
        if (FightActiveEvent != null)
        {
            FightActiveEvent();
        }
    }

    void BeInjuredAnimation()
    {
        // This animation also completes at once, with only the callback.
        ActionState = FightState.None;
        if (FightActiveEvent != null)
        {
            FightActiveEvent();
        }
    }


    //创建伤害值
    public void AddDamegeText(string info)
    {
        // Clones the Damage template that sits beside this object under the same parent, then
        // moves the clone under this object, 60 units above its centre.
        Transform DamageTF = (Transform)Instantiate(transform.parent.FindChild("Damage"));
        DamageTF.GetComponent<Text>().text = info;
        DamageTF.gameObject.SetActive(true);

        DamageTF.SetParent(transform);
        DamageTF.localPosition = new Vector3(0, 60, 0);
        DamageTF.localScale = Vector3.one;

        // When this object is mirrored with an x scale of -1, the clone's own x scale of -1
        // cancels it, so the text does not appear reversed.
        if (transform.localScale.x == -1)
        {
            DamageTF.localScale = new Vector3(-1, 1, 1);
        }
    }


    //Hp更新
    public void UpdaterHpSlider(float Hpvalue)
    {
        // Hpvalue is a fill fraction, and Image.fillAmount works in the 0 to 1 range, so 0.5 shows
        // half a bar.
        transform.FindChild("Hp/Image").GetComponent<Image>().fillAmount = Hpvalue;
        // At zero or below the bar is hidden, and any positive value shows it again.
        if (Hpvalue <= 0)//死亡  关闭显示
        {
            transform.FindChild("Hp").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("Hp").gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // While TimeSchedule reports a time-out nothing advances; the state is kept and the
        // animation resumes afterwards.
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            if (ActionState == FightState.Att)
            {
                AttAnimation();
            }
            else if (ActionState == FightState.BeInjure)
            {
                BeInjuredAnimation();
            }
            else if (ActionState == FightState.OtherEventHeroAtt)
            {
                OtherEventHeroAttAnimation();
            }
            else if (ActionState == FightState.OtherEventMonsterAtt)
            {
                OtherEventMonsterAttAnimation();
            }
            else if (ActionState == FightState.GoToFightPosition || ActionState == FightState.GoToStartPostion)
            {
                // Both directions share one method, which reads ActionState to pick the target.
                MoveToFightPosition();
            }
            else if (ActionState == FightState.Miss)
            {
                MissAnimation();
            }
        }
    }
}
