/// <summary>
/// Handler shape taking a Dispatcher, as Outlet.onCharged passes itself.
/// </summary>
public delegate void Callback (Dispatcher sender);
