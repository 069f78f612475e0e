<%@ Application Codebehind="Global.asax.cs" Inherits="Test_MVC.MvcApplication" Language="C#" %>
