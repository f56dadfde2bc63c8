// RecAuthorize is used by 56 controllers that never imported its namespace.
global using ALROREN.Portal.Fitros;
