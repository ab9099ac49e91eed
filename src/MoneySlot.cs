/*
 * Shows how much money an agent's inventory holds, as an icon child and a count-text child of this
 * object. Awake caches the two children. RealStart or RealStartB must then fill agent, database
 * and invInterface before LateUpdateMoneySlot runs, because that method reads database.money.
 * previousMoneyCount holds the last count drawn, so the text is rewritten only when the count
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneySlot : MonoBehaviour
{
	private GameController gc;

	public GameObject go;

	public InvItem item;

	public Agent agent;

	public InvDatabase database;

	public InvInterface invInterface;

	private Image itemImage;

	private Text moneyText;

	public int previousMoneyCount;

	private void Awake()
	{
		gc = GameController.gameController;
		go = base.gameObject;
		// The children are found by position: child 0 must carry the Image and child 1 the Text.
		itemImage = base.gameObject.transform.GetChild(0).GetComponent<Image>();
		moneyText = base.gameObject.transform.GetChild(1).GetComponent<Text>();
		// Any count other than 99999 differs from this start value, so the first update writes the
		// text.
		previousMoneyCount = 99999;
	}

	private void Start()
	{
	}

	public void RealStart()
	{
		// Under a ScrollingMenu the agent comes from the MainGUI ancestor. Otherwise it comes from
		// a NonClickableGUI ancestor, and any exception there is swallowed, leaving agent as it
		// was.
		if (base.transform.parent.GetComponent<ScrollingMenu>() != null)
		{
			agent = base.transform.GetComponentInParent<MainGUI>().agent;
		}
		else
		{
			try
			{
				agent = base.transform.GetComponentInParent<NonClickableGUI>().agent;
			}
			catch
			{
			}
		}
		database = agent.GetComponent<InvDatabase>();
		invInterface = agent.mainGUI.invInterface;
	}

	public void RealStartB()
	{
		try
		{
			database = agent.GetComponent<InvDatabase>();
			invInterface = agent.mainGUI.invInterface;
		}
		catch
		{
			Debug.LogError("Couldn't Get MoneySlot");
		}
	}

	public void LateUpdateMoneySlot()
	{
		if (!gc.gameEventsStarted)
		{
			return;
		}
		if (database.money != null)
		{
			if (!itemImage.enabled)
			{
				itemImage.enabled = true;
			}
			if (database.money.invItemCount != previousMoneyCount)
			{
				moneyText.text = database.money.invItemCount.ToString();
				previousMoneyCount = database.money.invItemCount;
			}
			return;
		}
		if (itemImage.enabled)
		{
			itemImage.enabled = false;
		}
		// With no money item the slot shows "0" once and stores 0, so later frames skip the write.
		if (previousMoneyCount != 0)
		{
			moneyText.text = "0";
			previousMoneyCount = 0;
		}
	}
}
