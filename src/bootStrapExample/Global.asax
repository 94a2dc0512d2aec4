<%@ Application Inherits="BootstrapExample.Global" Language="C#" %>
