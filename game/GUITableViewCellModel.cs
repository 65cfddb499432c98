/// <summary>
/// One row of an ITableView.
/// </summary>
[System.Serializable]
public class GUITableViewCellModel : GUIViewModel
{
}
