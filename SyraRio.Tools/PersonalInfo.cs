/*
 * Holds a person's first name, last name and email address as plain fields.
 */
namespace SyraRio.Tools
{
  public struct PersonalInfo
  {
    public string FirstName;
    public string LastName;
    public string Email;
  }
}
