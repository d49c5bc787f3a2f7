/*
 * Member role; the server names a crew's creator Owner and joiners Member.
 */
namespace com.torvinex.alliances.model
{
	public enum AllianceRole
	{
		Owner,
		Member
	}
}
