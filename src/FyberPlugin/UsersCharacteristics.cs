/*
 * Profile value sets for ad targeting: gender, connection, orientation, marital status, ethnicity
 * and education.
 */
namespace FyberPlugin
{
	public enum UserGender
	{
		male,
		female,
		other
	}
	
	public enum UserConnection
	{
		wifi,
		three_g
	}
	
	public enum UserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
	}
	
	public enum UserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	}
	
	public enum UserEthnicity
	{
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other
	}
	
	public enum UserEducation
	{
		/// <summary>
		/// Because other is first here, it takes value 0 and is the default UserEducation.
		/// </summary>
		other,
		none,
		high_school,
		in_college,
		some_college,
		associates,
		bachelors,
		masters,
		doctorate
	}

}
