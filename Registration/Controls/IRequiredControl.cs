/*
 * Lets a form control report whether input is required and filled.
 */
namespace Registration.Controls
{
	public interface IRequiredControl
	{
		bool Required { get; set; }
		bool Filled{ get; set;}
	}
}
