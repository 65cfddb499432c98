using System;
using Boo.Lang;

public static class CompilerGenerated
{
	/// <summary>
	/// Wraps a method with no arguments as an ICallable, so a button's OnClick can reach it; the
	/// click's arguments are dropped.
	/// </summary>
	public sealed class f : ICallable
	{
		private readonly Action _method;

		public f(Action method)
		{
			_method = method;
		}

		public object Call(object[] args)
		{
			_method();
			return null;
		}
	}
}
