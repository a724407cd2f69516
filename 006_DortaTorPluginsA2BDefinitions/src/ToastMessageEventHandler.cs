namespace DortaTor.Plugins.A2BDefinitions
{
    /// <summary>
    /// Defines the method that will host the attached event handler.
    /// </summary>
    /// <param name="toastMessage">ToastMessage payload of a Toast or Alert message</param>
    public delegate void ToastMessageEventHandler(ToastMessage toastMessage);
}
