/*
 * Shows one monster model's name, count and a picture sized by that count, and marks it when the
 * hero is using an elf ball aimed at that monster. The monster ID is the second
 * underscore-separated part of the parent object's name, and the model index is this object's own
 * name, so both names must have that form or Start throws.
 */
using UnityEngine;

public class MonsterSignsShow : MonoBehaviour
{
    private RaceInfo raceInfo;
    private RaceModelInfo raceModelInfo;
    private int MonsterID;
    private HeroInfo hero;
    private UnityEngine.UI.Text NumText;
    private UnityEngine.UI.Text NameText;
    private float ImagePara;
	private int MaxNum;

    private UnityEngine.UI.Image MonsterImage;
    // Use this for initialization
    void Start()
    {
        MonsterImage = transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>();
        string str = transform.parent.name;
        MonsterID = int.Parse(str.Split('_')[1]);
        hero = PlayerData.Me.GetHero();
        raceInfo = PlayerData.Me.GetRaceDic()[MonsterID + ""];
        raceModelInfo = raceInfo.RaceModelList[int.Parse(transform.name)];
        NumText = transform.FindChild("Num").GetComponent<UnityEngine.UI.Text>();
        NameText = transform.FindChild("Name").GetComponent<UnityEngine.UI.Text>();
        CSV.monster_grow monster_grow = CSV.monster_grow.Get(MonsterID);
        MaxNum = monster_grow.max_unit_num;
		ImagePara = monster_grow.monster_team_pic_para;
    }

    void UpdateMonsterNum()
    {
        NameText.text = DescFormat.GetDesc(CSV.monster_def.Get(MonsterID).monster_name);
        raceInfo = PlayerData.Me.GetRaceDic()[MonsterID + ""];
        raceModelInfo = raceInfo.RaceModelList[int.Parse(transform.name)];
        NumText.text = raceModelInfo.Num + "/" + raceModelInfo.MaxNum;
		// Scale is n / (n + ImagePara) with n = Num / max_unit_num from the table, not the MaxNum
		// shown in the text: Num 5, max 10 and ImagePara 0.5 give 0.5 / 1.0 = 0.5, and Num 0 gives
		// scale 0.
		float fenmu = raceModelInfo.Num*1.000f/MaxNum;
		float scale = fenmu / (fenmu + ImagePara);
		MonsterImage.transform.localScale = Vector3.one*scale;
    }

    void Update()
    {
        UpdateMonsterNum();

		if (hero.heroState.IsUseElfball)
		{
			int monsterid = (int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
			if (monsterid == MonsterID)
			{
				// The Capture child is shown only while the ball's type_para1 equals this
				// monster's ID, and SetActive is called only when the state has to change.
				if (!transform.FindChild("Capture").gameObject.activeSelf)
				{
					transform.FindChild("Capture").gameObject.SetActive(true);
				}
			}
			else 
			{
				if (transform.FindChild("Capture").gameObject.activeSelf)
				{
					transform.FindChild("Capture").gameObject.SetActive(false);
				}
			}
		}
		else 
		{
			if (transform.FindChild("Capture").gameObject.activeSelf)
			{
				transform.FindChild("Capture").gameObject.SetActive(false);
			}
		}
        
    }
}
