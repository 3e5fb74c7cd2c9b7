<%@ WebService Language="C#" Class="VALRELIO.Org.Web.Service" %>
