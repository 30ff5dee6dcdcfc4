/*
 * Builds FunctionBuild records from device_def rows and keeps them in the player's list.
 * InitFunctionBuild adds every row with disp_type 2. For each built one, FunctionBuildRelation
 * adds the disp_type 3 rows whose para2 names it, and recurses into children whose para1 is 2.
 * BuildLvUp moves a build to its upgrade row, keeps its durability ratio and adds that row's
 * children. Attributes are kept as strings in 36 slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildGenerate : MonoBehaviour {

	public static FunctionBuild CreateFunctionBuild(int BuildID)
	{
		CSV.device_def FDRow = CSV.device_def.Get(BuildID);
		if(FDRow != null)
		{
			FunctionBuild CreateBuild = new FunctionBuild();
			CreateBuild.ID = BuildID;
			CreateBuild.Durable = FDRow.base_abrasion;
			CreateBuild.Type = FDRow.device_type;
			// Slot i holds attribute i+1; type 7 builds copy the hero's attributes, others start
			// at zero.
			for(int i=0;i<36;i++)
			{
				if(CreateBuild.Type != 7)
				{
					CreateBuild.AttribList.Add("0");
				}
				else{
					CreateBuild.AttribList.Add(""+Hero.GetHeroAttrib(i+1));
					
				}
			}
			if(CreateBuild.Type == 7)
			{
				// A type 7 build takes its durability from attribute 1, scaled the same way as in
				// GetBuildAttrib.
				CreateBuild.Durable = (int)GetBuildAttrib(CreateBuild, 1);
			}
			if(FDRow.disp_type_para1 == 1)	//Device(0)Data(0)Function,is not build 
				CreateBuild.IsBuild = false;
			else
				CreateBuild.IsBuild = true;

			return CreateBuild;
		}
		return null;
	}

	public static void InitFunctionBuild()
	{
		List<FunctionBuild> BuildList = PlayerData.Me.GetFuncionBuildList();
		foreach(KeyValuePair<int, CSV.device_def> r in CSV.device_def.ms_table)
		{
			if(r.Value.disp_type == 2)
			{
				FunctionBuild CreateBuild = CreateFunctionBuild(r.Value.id);
				if(CreateBuild != null)
				{
					BuildList.Add(CreateBuild);
					if(CreateBuild.IsBuild)
					{
						FunctionBuildRelation(CreateBuild.ID);
					}
				}
			}
		}
	}

	public static void FunctionBuildRelation(int BuildID)
	{
		List<FunctionBuild> BuildList = PlayerData.Me.GetFuncionBuildList();
		foreach(KeyValuePair<int, CSV.device_def> r in CSV.device_def.ms_table)
		{
			if(r.Value.disp_type == 3 && r.Value.disp_type_para2 == BuildID)
			{
				BuildList.Add(CreateFunctionBuild(r.Value.id));
				if(r.Value.disp_type_para1 == 2)
				{
					FunctionBuildRelation(r.Value.id);
				}
			}
		}
	}

	public static void FunctionBuildDevice(FunctionBuild b)
	{
		b.IsBuild = true;
	}

	public static void BuildLvUp(FunctionBuild b)
	{
		CSV.device_def FDRow = CSV.device_def.Get(b.ID);
		// The ratio is kept across the upgrade. For example, 50 of a base of 100 is 0.5, so on a
		// base of 200 the durability becomes 100.
		float DurableState = (float)b.Durable / (float)FDRow.base_abrasion;
		if(b.IsBuild)
		{
			b.ID = FDRow.upgrade_device_id;
			b.Durable = (int)(CSV.device_def.Get(b.ID).base_abrasion * DurableState);
		}
		else
		{
			b.IsBuild = true;
		}
		// An unbuilt build is marked built and keeps its ID; either way, the rows tied to that ID
		// are added.
		FunctionBuildRelation(b.ID);

		TaskbarModule.UpdateTaskbarState_Type1(b.ID);
		HomePanel.Me.InitBuildList();
	}

	/// <summary>
	/// Returns the first build in the list with this ID, or null if none matches.
	/// </summary>
	public static FunctionBuild GetFunctionBuild(int BuildID)
	{
		List<FunctionBuild> BuildList = PlayerData.Me.GetFuncionBuildList();
		for(int i=0;i<BuildList.Count;i++)
		{
			if(BuildList[i].ID == BuildID)
			{
				return BuildList[i];
			}
		}
		return null;
	}

	public static FunctionBuild GetFunctionBuildByType(int BuildType)
	{
		List<FunctionBuild> BuildList = PlayerData.Me.GetFuncionBuildList();
		for(int i=0;i<BuildList.Count;i++)
		{
			if(BuildList[i].Type == BuildType)
			{
				return BuildList[i];
			}
		}
		return null;
	}

	public static float GetBuildAttrib(FunctionBuild b, int AttribID)
	{
		// Attributes 14, 34 and 35 are returned raw. Others are scaled by 1 + device_para +
		// CrystalPara; for example, raw 10 with 0.2 and 0.1 gives 13.
		if(AttribID == 34 || AttribID == 35 || AttribID == 14)
			return float.Parse(b.AttribList[AttribID-1]);
		else
			return (float.Parse(b.AttribList[AttribID-1])) * (1+CSV.device_def.Get(b.ID).device_para + (float)PlayerData.Me.GetGProperty().functionAccess.CrystalPara);

	}

	public static void SetBuildAttrib(FunctionBuild b, int AttribID)
	{
		float Value1 = Hero.GetHeroAttrib(AttribID);
		float Value2 = float.Parse(b.AttribList[AttribID-1]);
		// Only raises the stored value to the hero's value and never lowers it.
		if(Value2 < Value1)
			b.AttribList[AttribID-1] = ""+Value1;
	}

	public static void RetSetBuidAttrib(FunctionBuild b)
	{
		// Covers attributes 1 to 35; slot 36 is left as it is.
		for(int i=1;i<36;i++)
		{
			SetBuildAttrib(b, i);
		}
	}
}
