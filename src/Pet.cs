/// <summary>
///     A pet (pet_def): the hero's own (HeroInfo.pet), one in the pet house, or one placed at
///     home. PetData.CreatPet makes it.
/// </summary>
public class Pet
{
    /// <summary>
    ///     pet_def id; 0 is no pet (the hero without one, or a pet-house slot being emptied).
    /// </summary>
    public int ID;

    public int Hp;

    public int MaxHp;

    /// <summary>
    ///     Food left, up to pet_def.food_load; the pet eats it each day and in fights.
    /// </summary>
    public int FoodValue;

    /// <summary>
    ///     A home pet's cell on the home map grid: where it was placed, then where it moved to
    ///     while fighting raiders.
    /// </summary>
    public int x;

    public int y;

    public void Save(LitJson.JsonData json)
    {
        json["ID"] = ID;
        json["Hp"] = Hp;
        json["MaxHp"] = MaxHp;
        json["FoodValue"] = FoodValue;
        json["x"] = x;
        json["y"] = y;
    }
}
