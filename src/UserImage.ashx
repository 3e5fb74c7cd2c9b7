<%@ WebHandler Language="C#" Class="VALRELIO.Org.Web.UserImage" %>
