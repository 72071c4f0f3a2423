<%@ Application Inherits="VELRORA.MvcApplication" Language="C#" %>
