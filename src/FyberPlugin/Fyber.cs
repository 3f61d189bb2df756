namespace FyberPlugin
{
	/// <summary>
	/// User educations
	/// </summary>
	public enum UserEducation
	{
		/// <summary>
		/// Members take implicit values from zero in declaration order, so inserting or reordering
		/// a member changes the value of every later one.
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
	/// <summary>
	/// User ethnicities
	/// </summary>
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
	/// <summary>
	/// User genders.
	/// </summary>
	public enum UserGender
	{
		male,
		female,
		other
	}
	/// <summary>
	/// User marital status.
	/// </summary>
	public enum UserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	}
	/// <summary>
	/// User sexual orientations.
	/// </summary>
	public enum UserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
	}
	/// <summary>
	/// User connection.
	/// </summary>
	public enum UserConnection
	{
		wifi, 
		three_g
	}
}
