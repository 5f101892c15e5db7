using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mailbox screen: one row (a boxMessage copy) per message in God.mensajes. A row's button takes
/// the gift (coins, gems, boosts, items, a legendary player or a life) or, for a friend asking
/// for a life, sends one; the message is then deleted on the server.
/// </summary>
public class UIMail : BaseUI {
	public GameObject content;
	public GameObject boxMessage;
	public GameObject emptyText;

	void Update() {
		base.Update();
	}

	public override void UpdateData() {
		foreach (Transform child in content.transform)
			Destroy(child.gameObject);

		int count = God.mensajes != null ? God.mensajes.Count : 0;
		emptyText.SetActive(count == 0);
		for (int i = 0; i < count; i++) {
			Mensaje m = God.mensajes[i];
			GameObject row = (GameObject)Instantiate(boxMessage, Vector3.zero, Quaternion.identity);
			row.transform.SetParent(content.transform, false);
			row.SetActive(true);
			string from = m.sender != null ? m.sender.NamePlayer + ": " : string.Empty;
			row.GetComponentInChildren<Text>(true).text = from + LocaleManager.getLiteral(m.texto);
			row.GetComponentInChildren<Button>(true).onClick.AddListener(delegate { OnMessage(m); });
		}
	}

	public override EHomeSrcreen GetScreen() {
		return EHomeSrcreen.HS_MAIL;
	}

	public override void Start() {
	}

	/// <summary>
	/// Gifts are read like promo codes (UIOptions): the kind from accion, the amount from regalo.
	/// </summary>
	private void OnMessage(Mensaje m) {
		string accion = m.accion ?? string.Empty;
		if (m.tipo == Mensaje.TIPO_REGALO) {
			if (accion.Contains(Mensaje.REGALO_SOFT))
				God.store.awardCurrency(false, m.regalo);
			else if (accion.Contains(Mensaje.REGALO_HARD))
				God.store.awardCurrency(true, m.regalo);
			else if (accion.Contains(Mensaje.REGALO_CONSUMIBLE))
				God.usuari.AddConsumableItem((ItemConsumable.EItemConsumable)(m.regalo - 1));
			else if (accion.Contains(Mensaje.REGALO_ITEM))
				God.usuari.RewardNewItem(m.regalo);
			else if (accion.Contains(Mensaje.REGALO_PLAYER))
				God.usuari.RewardNewLegendaryPlayer(m.regalo);
			else if (accion.Contains(Mensaje.REGALO_VIDA))
				God.usuari.Lifes++;
			God.gameStates.saveUser();
		} else if (accion == "ask_life" && m.sender != null) {
			God.facebookSwipe.sendLife(m.sender.FacebookID, null);
		}

		ServerData.deleteMessage(m.id.ToString(), null);
		God.mensajes.Remove(m);
		UpdateData();
		UIHome.Instance.uiHeader.UpdateData();
	}
}
