#region
#endregion

namespace GoogleMobileAds.Api
{
    // An enumeration of banner ad positions.
    public enum AdPosition
    {
        // Banner ad is positioned at the top of the screen and horizontally centered.
        Top,

        // Banner ad is positioned at the bottom of the screen and horizontally centered.
        Bottom,

        // Banner ad is positioned at the top left of the screen
        TopLeft,

        // Banner ad is positioned at the top right corner of the screen.
        TopRight,

        // Banner ad is positioned at the bottom left corner of the screen.
        BottomLeft,

        // Banner ad is positioned at the bottom right corner of the screen.
        BottomRight,

        // Banner ad is centered width-wise and height-wise on the screen.
        Center
    }

    // An enumeration of Gender options.
    public enum Gender
    {
        // Constant used to indicate unknown gender values.
        Unknown,

        // Constant used to indicate male gender values.
        Male,

        // Constant used to indicate female gender values.
        Female
    }
}
