<%@ Application Inherits="WePlatform.MvcApplication" Language="C#" %>
