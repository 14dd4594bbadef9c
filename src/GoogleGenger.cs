/// <summary>
/// Profiles gender.
/// </summary>
public enum GoogleGenger: int
{
   /// <summary>
   /// Unknown is 2, not 0, so an unset GoogleGenger value reads as Female.
   /// </summary>
   Unknown = 2, 
   Male = 1, 
   Female = 0
}
