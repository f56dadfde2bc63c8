<%@ Application Codebehind="Global.asax.cs" Inherits="ALROREN.Portal.MvcApplication" Language="C#" %>
