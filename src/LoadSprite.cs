/*
 * Resolves sprites from prefabs stored under Resources. Each getter builds a path from a folder
 * and a name or number, loads a GameObject with Resources.Load and returns the sprite of its
 * SpriteRenderer. When the prefab is missing it returns null, in most getters after a Log.Error
 * message. Some getters first look an id up in a CSV definition table to find the resource number
 * to load. GetMaterialSprite dispatches a material type code to the matching getter. Every method
 * is static and nothing is cached here, so each call loads again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadSprite : MonoBehaviour {

    /// <summary>
    /// Loads "ImagePref/MapElement/&lt;spriteName&gt;". The prefab must carry a SpriteRenderer;
    /// without one, reading sprite throws instead of returning null.
    /// </summary>
    public static Sprite GetMapElement(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/MapElement/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("MapElement未查找到图片" + spriteName);
        return null;
    }
    /// <summary>
    /// Same load-or-log-and-null pattern as GetMapElement, rooted at the Device_def folder.
    /// </summary>
    public static Sprite GetDevice(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Device_def/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("Device_def未查找到图片" + spriteName);
        return null;
    }
    /// <summary>
    /// The name is appended as given, so it must match the asset's path inside the Diamonds folder
    /// without a file extension, as Resources.Load expects.
    /// </summary>
    public static Sprite GetDiamonds(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Diamonds/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("Diamonds未查找到图片" + spriteName);
        return null;
    }

    /// <summary>
    /// The int is appended in decimal, so 7 loads "ImagePref/BossPicture/7".
    /// </summary>
    public static Sprite GetBossPicture(int spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/BossPicture/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("BossPicture未查找到图片" + spriteName);
        return null;
    }

    /// <summary>
    /// Device_icon folder keyed by number, with the same rule as GetBossPicture: null and a logged
    /// name on a miss.
    /// </summary>
    public static Sprite GetDeviceIcon(int spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Device_icon/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("Device_icon未查找到图片" + spriteName);
        return null;
    }

    /// <summary>
    /// The folder spelling "Commen" is part of the resource path and must match the folder on disk.
    /// </summary>
    public static Sprite GetCommen(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Commen/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("Commen未查找到图片" + spriteName);
        return null;
    }
    /// <summary>
    /// Logs only the name with no folder label, as do StoryDebris, Target, Num, BuildElement,
    /// BuildIcon, OtherDrop, PartRespond, UnitIcon, UnitPicture, UnitTips and Map, so a logged miss
    /// from these does not say which folder was searched.
    /// </summary>
    public static Sprite GetMainPanel(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/MainPanel/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }

    /// <summary>
    /// StoryDebris folder; a plain load that returns null on a miss.
    /// </summary>
    public static Sprite GetStoryDebris(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/StoryDebris/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }

    public static Sprite GetTarget(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Target/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }

    /// <summary>
    /// Digit sprites are passed as strings, e.g. "3" loads "ImagePref/Num/3".
    /// </summary>
    public static Sprite GetNum(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Num/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }

    public static Sprite GetBuildElement(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/BuildElement/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }
    /// <summary>
    /// GetMaterialSprite reaches this with the material id as text for types 300 to 303.
    /// </summary>
    public static Sprite GetBuildIcon(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/BuildIcon/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }

    /// <summary>
    /// GetMaterialSprite's default branch loads from here by the material type code, not by the id.
    /// </summary>
    public static Sprite GetOtherDrop(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/OtherDrop/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }
    public static Sprite GetPartRespond(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/PartRespond/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }


    /// <summary>
    /// Also reached from GetMaterialSprite for type 103, keyed by a pet definition's res_id.
    /// </summary>
    public static Sprite GetUnitIcon(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/UnitIcon/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }

    public static Sprite GetUnitPicture(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/UnitPicture/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }
    /// <summary>
    /// This string getter's log message does name its folder, unlike the unlabelled group around
    /// it.
    /// </summary>
    public static Sprite GetRoundMonsterPicture(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/RoundMonsterPicture/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error(" RoundMonsterPicture未查找到图片" + spriteName);
        return null;
    }

    public static Sprite GetUnitTips(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/UnitTips/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }

    public static Sprite GetMap(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Map/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }

    /// <summary>
    /// SmallMap, MapView and HomeSkinView below follow the same pattern, each labelling its own log
    /// message.
    /// </summary>
    public static Sprite GetSmallMap(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/SmallMap/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("SmallMap未查找到图片" + spriteName);
        return null;
    }
    public static Sprite GetMapView(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/MapView/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("MapView未查找到图片" + spriteName);
        return null;
    }

    public static Sprite GetHomeSkinView(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/HomeSkinView/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("HomeSkinView未查找到图片" + spriteName);
        return null;
    }






    /// <summary>
    /// Looks up drug_def by id and loads "ImagePref/drug/&lt;res_id&gt;", so the file name is the
    /// definition's res_id, not the material id; e.g. id 5 with res_id 20 loads drug/20.
    /// </summary>
    public static Sprite Getdrug(int materialID)
    {
       CSV.drug_def  _equipment_def = CSV.drug_def.Get(materialID);
       if (_equipment_def != null)
       {
           int equip_res = _equipment_def.res_id;
           GameObject prefGo = Resources.Load<GameObject>("ImagePref/drug/" + equip_res);
           if (prefGo != null)
           {
               return prefGo.GetComponent<SpriteRenderer>().sprite;
           }
           else {
               Log.Error("未查找到图片" + equip_res);
               return null;
           }
       }
       // An unknown drug id reaches this null without any log, unlike Getequipment and Getfood.
       return null;
    }


    /// <summary>
    /// Uses the definition's equip_res field as the file name; an unknown id logs that id and
    /// returns null.
    /// </summary>
    public static Sprite Getequipment(int materialID)
    {
       CSV.equipment_def  _equipment_def = CSV.equipment_def.Get(materialID);
       if (_equipment_def != null)
       {
           int equip_res = _equipment_def.equip_res;
           GameObject prefGo = Resources.Load<GameObject>("ImagePref/equipment/" + equip_res);
           if (prefGo != null)
           {
               return prefGo.GetComponent<SpriteRenderer>().sprite;
           }
           else
           {
               Log.Error("未查找到图片" + equip_res);
               return null;
           }

           
           
       }
       else {
           Log.Error("equipment_def不存在当前ID" + materialID);
           return null;
       }        
    }

    public static Sprite Getfood(int materialID)
    {
        if (CSV.food_def.Get(materialID) != null)
        {
            // Get is called a second time with the same id to read res_id after the null test.
            int _equip_res = CSV.food_def.Get(materialID).res_id;
            GameObject prefGo = Resources.Load<GameObject>("ImagePref/food/" + _equip_res);
            if (prefGo != null)
            {
                return prefGo.GetComponent<SpriteRenderer>().sprite;
            }
            else
            {
                Log.Error("未查找到图片" + _equip_res);
                return null;
            }
        }
        else {
            Log.Error("food_def不存在当前ID"+materialID);
            return null;
        }
       
    }

    /// <summary>
    /// The item_auxiliary_def row only gates the load; the file name is the material id itself,
    /// e.g. id 12 loads "ImagePref/item/12".
    /// </summary>
    public static Sprite Getitem(int materialID)
    {
        if (CSV.item_auxiliary_def.Get(materialID) != null)
        {
            GameObject prefGo = Resources.Load<GameObject>("ImagePref/item/" + materialID);
            if (prefGo != null)
            {
                return prefGo.GetComponent<SpriteRenderer>().sprite;
            }
            else
            {
                Log.Error("未查找到图片" + materialID);
                return null;
            }
        }
        else
        {
            Log.Error("item_auxiliary_def不存在当前ID" + materialID);
            return null;
        }
    }
    /// <summary>
    /// No table check here: the id goes straight into the Formation path.
    /// </summary>
    public static Sprite GetFormation(int materialID)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Formation/" + materialID);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + materialID);
        return null;
    }
    /// <summary>
    /// Loads from Riddle_def using the riddle's res_id; the miss log reports the material id rather
    /// than the res_id.
    /// </summary>
    public static Sprite GetRiddle(int materialID)
    {
        if (CSV.riddle_def.Get(materialID) != null)
        {
            int ID = CSV.riddle_def.Get(materialID).res_id;
            GameObject prefGo = Resources.Load<GameObject>("ImagePref/Riddle_def/" + ID);
            if (prefGo != null)
            {
                return prefGo.GetComponent<SpriteRenderer>().sprite;
            }
            else
            {
                Log.Error("未查找到图片" + materialID);
                return null;
            }
        }
        else
        {
            Log.Error("riddle_def不存在当前ID" + materialID);
            return null;
        }
    }
    /// <summary>
    /// Same riddle_def lookup as GetRiddle but reads the Riddle_Picture folder, so one res_id names
    /// both images.
    /// </summary>
    public static Sprite GetRiddlePic(int materialID)
    {
        if (CSV.riddle_def.Get(materialID) != null)
        {
            int ID = CSV.riddle_def.Get(materialID).res_id;
            GameObject prefGo = Resources.Load<GameObject>("ImagePref/Riddle_Picture/" + ID);
            if (prefGo != null)
            {
                return prefGo.GetComponent<SpriteRenderer>().sprite;
            }
            else
            {
                Log.Error("未查找到图片" + materialID);
                return null;
            }
        }
        else
        {
            Log.Error("riddle_def不存在当前ID" + materialID);
            return null;
        }
    }
    /// <summary>
    /// LifeBuff folder by number; its log carries no folder label.
    /// </summary>
    public static Sprite GetLifeBuffIcon(int spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/LifeBuff/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("未查找到图片" + spriteName);
        return null;
    }
    /// <summary>
    /// GetMaterialSprite uses this for type 404, GetRoleFunction for 400, GetTalent for 402 and
    /// GetDeviceSkinIcon for 406.
    /// </summary>
    public static Sprite GetHeadFrame(int spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/HeadFrame/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("HeadFrame未查找到图片" + spriteName);
        return null;
    }
    public static Sprite GetRoleFunction(int spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/RoleFunction/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("RoleFunction未查找到图片" + spriteName);
        return null;
    }

    public static Sprite GetTalent(int spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/Talent/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("Talent未查找到图片" + spriteName);
        return null;
    }



    public static Sprite GetDeviceSkinIcon(int spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/DeviceSkinIcon/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("DeviceSkinIcon未查找到图片" + spriteName);
        return null;
    }


    /// <summary>
    /// String-keyed sibling of GetDeviceSkinIcon, reading the DeviceSkin folder.
    /// </summary>
    public static Sprite GetDeviceSkin(string spriteName)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/DeviceSkin/" + spriteName);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("DeviceSkin未查找到图片" + spriteName);
        return null;
    }
    /// <summary>
    /// A missing event background returns null without any log.
    /// </summary>
    public static Sprite GetEventBG(int EnentType)
    {
        GameObject prefGo = Resources.Load<GameObject>("ImagePref/EventBG/" + EnentType);
        if (prefGo != null)
        {
            return prefGo.GetComponent<SpriteRenderer>().sprite;
        }
        return null;
    }

    /// <summary>
    /// HomeSkin folder; GetHomeSkinIcon and GetHomeSkinView read the related HomeSkinIcon and
    /// HomeSkinView folders.
    /// </summary>
    public static Sprite GetHomeSkin(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/HomeSkin/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("HomeSkin未查找到图片" + spriteID);
        return null;
    }

    public static Sprite GetRoleSkin(string spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/RoleSkin/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("RoleSkin未查找到图片" + spriteID);
        return null;
    }

    public static Sprite GetRoleBody(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/RoleBody/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("RoleBody未查找到图片" + spriteID);
        return null;
    }

    public static Sprite GetRoleHeadRound(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/RoleHeadRound/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("RoleHeadRound未查找到图片" + spriteID);
        return null;
    }

    /// <summary>
    /// GetMaterialSprite routes type 401 here, and type 405 to GetHomeSkinIcon.
    /// </summary>
    public static Sprite GetRoleHeadSquare(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/RoleHeadSquare/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("RoleHeadSquare未查找到图片" + spriteID);
        return null;
    }

    public static Sprite GetIllustration(string spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/Illustration/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("Illustration未查找到图片" + spriteID);
        return null;
    }
    public static Sprite GetHomeSkinIcon(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/HomeSkinIcon/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("HomeSkinIcon未查找到图片" + spriteID);
        return null;

    }
    /// <summary>
    /// The file name joins the skin id and the current hero's ID with '-'; e.g. skin 3 with hero 10
    /// loads "ImagePref/RoleSkinIcon/3-10". It needs PlayerData.Me and its hero to be available,
    /// and the log shows only the skin id.
    /// </summary>
    public static Sprite GetRoleSkinIcon(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/RoleSkinIcon/" + spriteID + "-" + PlayerData.Me.GetHero().ID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("RoleSkinIcon未查找到图片" + spriteID);
        return null;
    }
    public static Sprite GetStoryBG(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/StoryBG/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("StoryBG未查找到图片" + spriteID);
        return null;
    }
    public static Sprite GetBullet(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("ImagePref/Bullet/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("Bullet未查找到图片" + spriteID);
        return null;
    }

    /// <summary>
    /// Maps a material type code to a getter: 1–4 items, 100 food, 101 drug, 102 equipment, 103
    /// pet, 106 riddle, 300–303 build icons, and 400–406 role, head frame, talent and skin assets.
    /// Any other code loads OtherDrop by the type.
    /// </summary>
    public static Sprite GetMaterialSprite(int MaterialType, int MaterialID)
    {
        switch (MaterialType)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                return Getitem(MaterialID);
            case 100:
                return Getfood(MaterialID);
            case 101:
                return Getdrug(MaterialID);
            case 102:
                return Getequipment(MaterialID);
            case 103:
                // The pet row's res_id becomes the UnitIcon name; a missing row breaks out of the
                // switch to the final null.
                CSV.pet_def _petDef = CSV.pet_def.Get(MaterialID);
                if (_petDef != null)
                {
                   return GetUnitIcon(""+_petDef.res_id);
                }               
                break;
            case 106:
                return  GetRiddle(MaterialID);
            // Codes 300 and 301–303 make the same call, keyed by the id.
            case 300:
                return GetBuildIcon("" + MaterialID);
            case 301:
            case 302:
            case 303:
                return GetBuildIcon("" + MaterialID);
            case 400:
                return GetRoleFunction(MaterialID);
            case 401:              
                return GetRoleHeadSquare(MaterialID);
            case 402:
                return GetTalent(MaterialID);
            case 403:
                return GetRoleSkinIcon(MaterialID);
            case 404:
                return GetHeadFrame(MaterialID);
            case 405:
                return GetHomeSkinIcon(MaterialID);
            case 406:
                return GetDeviceSkinIcon(MaterialID);
            // MaterialID is ignored here: type 7 loads "ImagePref/OtherDrop/7" whatever the id.
            default:              
                return GetOtherDrop("" + MaterialType);
        }
        // Reached only from the 103 branch when no pet definition exists.
        return null;
    }

    /// <summary>
    /// Weather frames come from the "Animation" root rather than ImagePref; frame 0 loads
    /// "Animation/Rain/0".
    /// </summary>
    public static Sprite GetRain(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("Animation/Rain/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("StoryBG未查找到图片" + spriteID);
        return null;
    }

    /// <summary>
    /// Thunder frames, from "Animation/Thunder/&lt;id&gt;", with the same null-and-log rule on a
    /// miss.
    /// </summary>
    public static Sprite GetThunder(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("Animation/Thunder/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("Thunder未查找到图片" + spriteID);
        return null;
    }

    /// <summary>
    /// Snow frames, from "Animation/Snow/&lt;id&gt;".
    /// </summary>
    public static Sprite GetSnow(int spriteID)
    {
        GameObject objGo = Resources.Load<GameObject>("Animation/Snow/" + spriteID);
        if (objGo != null)
        {
            return objGo.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("StoryBG未查找到图片" + spriteID);
        return null;
    }
}
