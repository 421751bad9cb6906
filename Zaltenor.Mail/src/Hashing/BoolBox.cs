/*
 * Holds one mutable bool, and implicit conversions let a box stand in for a bool and back.
 */
#nullable disable
namespace Hashing;

internal class BoolBox
{
	private bool state;

	public bool GetState()
	{
		return state;
	}

	public void SetState(bool value)
	{
		state = value;
	}

	public static implicit operator bool(BoolBox value)
	{
		return value.GetState();
	}

	public static implicit operator BoolBox(bool value)
	{
		// Each conversion from bool allocates a new box.
		BoolBox box = new BoolBox();
		box.SetState(value);
		return box;
	}
}
