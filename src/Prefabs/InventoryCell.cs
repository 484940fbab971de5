/*
 * Table cell holding an inventory item's icon, name, amount text and button.
 */
using UnityEngine;
using UnityEngine.UI;
using Prinovio;

namespace Prefabs
{
	public class InventoryCell : TableViewCell
	{
		public Image Icon;
		public Text Name;
		public Text Amount;
		public Button Btn;
	}
}
