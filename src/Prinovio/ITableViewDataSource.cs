namespace Prinovio {
	/// <summary>
	/// Feeds a TableView: how many rows it has, how tall each one is, and the cell that shows a row.
	/// </summary>
	public interface ITableViewDataSource
	{
		int GetNumberOfRowsForTableView(TableView tableView);

		float GetHeightForRowInTableView(TableView tableView, int row);

		/// <summary>
		/// Asked only for visible rows; a cell from GetReusableCell may be returned filled with the
		/// row's data.
		/// </summary>
		TableViewCell GetCellForRowInTableView(TableView tableView, int row);
	}
}
