using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

namespace Prinovio {
	/// <summary>
	/// A vertical list on the ScrollRect of the same object. Rows are laid out from the top of the
	/// ScrollRect's content, each as tall as the dataSource says, and only the rows inside the visible
	/// area get a cell. Cells that leave it are kept, by reuse identifier, for GetReusableCell.
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	public class TableView : MonoBehaviour
	{
		private ITableViewDataSource m_dataSource;

		private bool m_requiresReload;

		private bool m_requiresRefresh;

		private ScrollRect m_scrollRect;

		/// <summary>
		/// Top of each row, measured down from the top of the content; the extra last entry is the
		/// height of all rows.
		/// </summary>
		private float[] m_rowTops = new float[1];

		private Dictionary<int, TableViewCell> m_visibleCells = new Dictionary<int, TableViewCell>();

		private Range m_visibleRowRange = new Range(0, 0);

		/// <summary>
		/// Inactive child that holds the cells waiting for reuse.
		/// </summary>
		private Transform m_reusableCellContainer;

		private Dictionary<string, List<TableViewCell>> m_reusableCells = new Dictionary<string, List<TableViewCell>>();

		private float m_scrollY;

		/// <summary>
		/// The rows are built from the new source in the next Update.
		/// </summary>
		public ITableViewDataSource dataSource
		{
			set
			{
				m_dataSource = value;
				m_requiresReload = true;
			}
		}

		/// <summary>
		/// How far the content can move: its height less the visible height. Negative when all rows fit.
		/// </summary>
		public float scrollableHeight
		{
			get { return m_scrollRect.content.rect.height - GetComponent<RectTransform>().rect.height; }
		}

		/// <summary>
		/// Distance from the top of the content to the top of the visible area.
		/// </summary>
		public float scrollY
		{
			get { return m_scrollY; }
		}

		/// <summary>
		/// A cell that has left the visible area, or null when none with this identifier is free.
		/// </summary>
		public TableViewCell GetReusableCell(string reuseIdentifier)
		{
			List<TableViewCell> cells;
			if (!m_reusableCells.TryGetValue(reuseIdentifier, out cells) || cells.Count == 0)
			{
				return null;
			}
			TableViewCell cell = cells[cells.Count - 1];
			cells.RemoveAt(cells.Count - 1);
			return cell;
		}

		/// <summary>
		/// Asks the dataSource again for the rows and their heights, sizes the content to them, and
		/// rebuilds the visible cells; the scroll position is kept within the new height.
		/// </summary>
		public void ReloadData()
		{
			int rows = m_dataSource.GetNumberOfRowsForTableView(this);
			m_rowTops = new float[rows + 1];
			for (int i = 0; i < rows; i++)
			{
				m_rowTops[i + 1] = m_rowTops[i] + m_dataSource.GetHeightForRowInTableView(this, i);
			}
			RectTransform content = m_scrollRect.content;
			content.sizeDelta = new Vector2(content.sizeDelta.x, m_rowTops[rows]);
			m_scrollY = Mathf.Clamp(m_scrollY, 0f, Mathf.Max(0f, scrollableHeight));
			// Every cell goes back for reuse first, so the dataSource gets them again for the new rows.
			if (m_visibleRowRange.count > 0)
			{
				for (int row = m_visibleRowRange.from; row <= m_visibleRowRange.Last(); row++)
				{
					HideRow(row);
				}
			}
			m_visibleRowRange = CalculateVisibleRowRange();
			for (int row = m_visibleRowRange.from; row < m_visibleRowRange.from + m_visibleRowRange.count; row++)
			{
				ShowRow(row);
			}
			m_requiresReload = false;
			m_requiresRefresh = false;
		}

		private void Awake()
		{
			m_scrollRect = GetComponent<ScrollRect>();
			GameObject container = new GameObject("ReusableCells", typeof(RectTransform));
			container.transform.SetParent(this.transform, false);
			container.SetActive(false);
			m_reusableCellContainer = container.transform;
		}

		private void OnEnable()
		{
			m_scrollRect.onValueChanged.AddListener(ScrollViewValueChanged);
		}

		private void OnDisable()
		{
			m_scrollRect.onValueChanged.RemoveListener(ScrollViewValueChanged);
		}

		private void Update()
		{
			if (m_requiresReload)
			{
				ReloadData();
			}
		}

		private void LateUpdate()
		{
			if (m_requiresRefresh)
			{
				RefreshVisibleRows();
			}
		}

		/// <summary>
		/// The vertical normalized position is 1 at the top and 0 at the bottom.
		/// </summary>
		private void ScrollViewValueChanged(Vector2 newScrollValue)
		{
			m_scrollY = Mathf.Max(0f, (1f - newScrollValue.y) * scrollableHeight);
			m_requiresRefresh = true;
		}

		/// <summary>
		/// The rows that overlap the visible area, from the first to the last.
		/// </summary>
		private Range CalculateVisibleRowRange()
		{
			int rows = m_rowTops.Length - 1;
			float top = m_scrollY;
			float bottom = m_scrollY + GetComponent<RectTransform>().rect.height;
			int first = 0;
			while (first < rows && m_rowTops[first + 1] <= top)
			{
				first++;
			}
			int end = first;
			while (end < rows && m_rowTops[end] < bottom)
			{
				end++;
			}
			return new Range(first, end - first);
		}

		/// <summary>
		/// Rows that scrolled out give their cells back before the rows that scrolled in ask for one.
		/// </summary>
		private void RefreshVisibleRows()
		{
			m_requiresRefresh = false;
			Range newVisibleRows = CalculateVisibleRowRange();
			if (m_visibleRowRange.count > 0)
			{
				for (int row = m_visibleRowRange.from; row <= m_visibleRowRange.Last(); row++)
				{
					if (!newVisibleRows.Contains(row))
					{
						HideRow(row);
					}
				}
			}
			for (int row = newVisibleRows.from; row < newVisibleRows.from + newVisibleRows.count; row++)
			{
				if (!m_visibleRowRange.Contains(row))
				{
					ShowRow(row);
				}
			}
			m_visibleRowRange = newVisibleRows;
		}

		private void ShowRow(int row)
		{
			TableViewCell cell = m_dataSource.GetCellForRowInTableView(this, row);
			cell.transform.SetParent(m_scrollRect.content.transform, false);
			cell.transform.localPosition = new Vector3(0f, -m_rowTops[row], 0f);
			m_visibleCells[row] = cell;
		}

		private void HideRow(int row)
		{
			TableViewCell cell = m_visibleCells[row];
			m_visibleCells.Remove(row);
			cell.transform.SetParent(m_reusableCellContainer, false);
			List<TableViewCell> cells;
			if (!m_reusableCells.TryGetValue(cell.reuseIdentifier, out cells))
			{
				cells = new List<TableViewCell>();
				m_reusableCells.Add(cell.reuseIdentifier, cells);
			}
			cells.Add(cell);
		}
	}
}
