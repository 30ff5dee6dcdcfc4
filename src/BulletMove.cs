using UnityEngine;

/// <summary>
/// A shot of a defence tower that fires bullets (building_type 3): it flies from the tower to its
/// monster at a fixed speed, following the monster as it walks, and on reaching it strikes as the
/// tower's direct attack does (DefendBuildAI.AttDamge): the fight rule's damage times the tower's
/// attribute 34 off the monster's Hp, and the damage text over the monster.
/// </summary>
public class BulletMove : MonoBehaviour
{
    private Transform TargetTrans;
    // Grid cells flown per second.
    private float Speed;
    private DefenseBuild AttackerBuild;
    private MonsterInfo TargetMonster;

    /// <summary>
    /// The tower's item and the monster's item in the invasion layer are named as HomePanel names
    /// them: "index_DefendBuild" and the monster's index, into the defence build list and the
    /// invasion monster list.
    /// </summary>
    public void Init(Transform Attacker, float BulletSpeed, Transform Target)
    {
        TargetTrans = Target;
        Speed = BulletSpeed;
        AttackerBuild = PlayerData.Me.GetDefenseBuildList()[int.Parse(Attacker.name.Split('_')[0])];
        TargetMonster = PlayerData.Me.GetHomeInvasionMonster()[int.Parse(Target.name)];
    }

    void Update()
    {
        if (TargetMonster == null)
        {
            return;
        }
        if (TimeSchedule.Me.GetIsTimeOut() || HomePanel.Me.GetIsOpenRoundModule())
        {
            return;
        }
        // A monster killed on the way, or its item gone, takes no hit: the shot vanishes.
        if (TargetMonster.Hp <= 0 || TargetTrans == null)
        {
            Destroy(gameObject);
            TargetMonster = null;
            return;
        }

        // Flies in the bullet layer's own units, where a grid cell is 40 wide, whatever the
        // canvas scale.
        Vector3 targetPos = transform.parent.InverseTransformPoint(TargetTrans.position);
        float step = Speed * MapLatticeData.GetLatticeUnit_X() * Time.deltaTime;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, step);
        if (Vector3.Distance(transform.localPosition, targetPos) <= 0.01f)
        {
            Hit();
            Destroy(gameObject);
            TargetMonster = null;
        }
    }

    private void Hit()
    {
        // The tower may have fallen while the shot flew; the shot still lands.
        string Rseult = AIModule.DefendBuildAtt(AttackerBuild, TargetMonster);
        bool IsHit = bool.Parse(Rseult.Split('|')[0].Split('=')[1]);
        bool IsCriticalHit = bool.Parse(Rseult.Split('|')[1].Split('=')[1]);
        int Damge = (int)((int.Parse(Rseult.Split('|')[2].Split('=')[1])) * DefendBuildModule.GetDefendBuildAttrib(AttackerBuild.ID, 34));
        TargetMonster.Hp -= Damge;

        string DamageHint = string.Empty;
        if (IsHit)
        {
            if (IsCriticalHit)
            {
                DamageHint = Damge + DescFormat.GetWorldStockDesc(547);
            }
            else
            {
                DamageHint = Damge + "";
            }
        }
        else
        {
            DamageHint = string.Format(DescFormat.GetWorldStockDesc(1), Damge);
        }
        TargetTrans.GetComponent<MonsterAI>().DamageText(DamageHint);
    }
}
