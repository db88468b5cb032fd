namespace Modelo.Shared.Services;

public class State
{
    /// <summary>Whether the app is shown in its dark mode; MainLayout cascades it.</summary>
    public class ModoCambioColor
    {
        public bool IsDarkMode { get; set; }
    }
}
