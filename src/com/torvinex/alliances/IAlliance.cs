/*
 * Empty interface with no members, implemented by the crew model Alliance.
 */
namespace com.torvinex.alliances
{
	public interface IAlliance
	{
	}
}
