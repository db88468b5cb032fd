using static Modelo.Shared.Services.State;

namespace NorroNor.Shared;

public static class SubmitStatusConstants
{
    public const string Success = "success";
}

/// <summary>The dialog's icon and background, from the browser's theme and the layout's mode.</summary>
public static class StaticThemesColors
{
    private static bool Dark(string? theme, ModoCambioColor mode) => theme == "dark" || mode.IsDarkMode;

    /// <summary>An error icon when the title tells of an error, else a success one; outlined on dark.</summary>
    public static string IconoDialog(string? theme, ModoCambioColor mode, string titulo) =>
        titulo.Contains("error", StringComparison.OrdinalIgnoreCase)
            ? Dark(theme, mode) ? Icons.Material.Outlined.Error : Icons.Material.Filled.Error
            : Dark(theme, mode) ? Icons.Material.Outlined.CheckCircle : Icons.Material.Filled.CheckCircle;

    public static string ColorFondoDialog(string? theme, ModoCambioColor mode) => Dark(theme, mode) ? "#32333d" : "#ffffff";
}
