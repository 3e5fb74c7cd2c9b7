<%@ WebHandler Language="C#" Class="VALRELIO.Org.Web.ExportFile" %>
