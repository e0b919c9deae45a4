using System;
using System.Web.UI.WebControls;

namespace Welririx.Property
{
	// declared by code-behinds; their views show the address grid instead
	public class AddressControl : WebControl
	{
	}
}
