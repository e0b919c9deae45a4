/*
 * Declares the handler shape for events: any number of keys in, a Result out.
 */
using System;
using Welririx.Core;

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] keys);
}
