/*
 * Declares small contracts for responders, table views and rendered views, plus progress-side and
 * rank-change values.
 */
using System;

public interface IResponder
{
	void responde();
}

public interface ITableView
{
	int numberOfRows();
	GUITableViewCellModel cellForRowIndex( int i );
}

public interface IView
{
	void render( );
}

[Serializable]
public enum ProgressDisplay
{
	pLeft,
	pRight,
}

[Serializable]
public enum RankPosition
{
	rpNone,
	rpSame,
	rpDown,
	rpUp
}
