<%@ Application Inherits="SOLRETOR.Restaurant.Web.MvcApplication" Language="C#" %>
