/*
 * Creates the handler object for each request by reflection, using the request's Controller name
 * as a type name in the VALRELIO.Org.Action assembly.
 */
using System;
using System.Web;

namespace VALRELIO.Org.Web
{
    public class WebHttpHandle : VALRELIO.Auth.Common.WebHttpHandle
    {
		protected override object getNewInstance(VALRELIO.Auth.Common.AuthDirectRequest dr)
		{
			System.Reflection.Assembly  assembly= System.Reflection.Assembly.Load("VALRELIO.Org.Action");
			return assembly.CreateInstance(dr.Controller);
		}
    }
}
