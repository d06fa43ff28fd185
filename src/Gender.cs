/// <summary>
/// Player gender, with 0 for unknown and 1 and 2 for male and female.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2
};
