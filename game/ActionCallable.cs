using System;
using Boo.Lang;

/// <summary>
/// Wraps a method with no arguments as an ICallable, so a button's OnClick can reach it; the
/// click's arguments are dropped.
/// </summary>
public sealed class ActionCallable : ICallable
{
	private readonly Action _method;

	public ActionCallable(Action method)
	{
		_method = method;
	}

	public object Call(object[] args)
	{
		_method();
		return null;
	}
}
