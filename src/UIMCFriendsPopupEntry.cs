using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One friend in the UIFriendsPopup list: name, avatar and a selection toggle.
/// </summary>
public class UIMCFriendsPopupEntry : MonoBehaviour
{
	public Text textName;
	public Image imageAvatar;
	public Toggle toggle;

	private ProfileData data;
	private UIFriendsPopup owner;

	/// <summary>
	/// Called once on each new row; the row listens to its own toggle from here, so the template
	/// it was copied from never does.
	/// </summary>
	public void Fill(ProfileData _data, UIFriendsPopup _owner)
	{
		data = _data;
		owner = _owner;
		textName.text = data.NamePlayer;
		toggle.isOn = false;
		toggle.onValueChanged.RemoveListener(OnToggleChanged);
		toggle.onValueChanged.AddListener(OnToggleChanged);

		if (!string.IsNullOrEmpty(data.Image))
		{
			God.connection.fetchImage(data.Image, delegate(Texture2D tex, bool success)
			{
				if (success && tex != null)
				{
					imageAvatar.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), 128);
				}
			});
		}
	}

	/// <summary>
	/// With single selection, switching this row on switches every other row off.
	/// </summary>
	public void OnToggleChanged(bool on)
	{
		if (on && owner != null && owner.OnlyOneSelection())
		{
			owner.disableAlltogglesButMe(this);
		}
	}

	/// <summary>
	/// The friend when the row is selected, otherwise null.
	/// </summary>
	public ProfileData getData()
	{
		return isOn() ? data : null;
	}

	public bool isOn()
	{
		return toggle.isOn;
	}

	public void Disable()
	{
		toggle.isOn = false;
	}
}
