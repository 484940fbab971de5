/*
 * Base cell component whose reuse identifier defaults to the concrete class name, for example
 * ScoreCell.
 */
using UnityEngine;

namespace Prinovio {
	public class TableViewCell : MonoBehaviour
	{
		public virtual string reuseIdentifier { get { return this.GetType().Name; } }
	}
}
