<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.password.ChangeForm" %>
