using System.ComponentModel;

namespace Xceed.Chart.UIControls
{
    public enum BandState
    {
        Collapsed,
        Expanded,
    }

    public enum Border
    {
        None,
        Flat,
        Raised,
        Sunken,
        Etched,
        ModalFrame
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ButtonStyle
    {
        Default,
        Rounded,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ColorBarMode
    {
        Red,
        Green,
        Blue,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ColorListBoxType
    {
        All,
        Web,
        System,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ColorSelectMode
    {
        MenuItems,
        ColorPicker,
    }

    public enum CommandType
    {
        Method,
        Check,
        Radio,
        Choice,
    }

    public enum ControlAppearance
    {
        /// <remarks>
        /// Equivalent Office XP command bar Appearance = Normal
        /// </remarks>
        Default,
        /// <remarks>
        /// Equivalent Office XP command bar Appearance = Flat
        /// </remarks>
        Flat,
    }

    public enum DataGridDateTimeFormat
    {
        CustomDateTime,
        Date,
        LongDate,
        Time,
        DateTime,
    }

    /// <summary>
    /// Gets or sets the title bar appearance when
    /// the ExpandGroup control's ViewType property is ViewType.Gradient.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum GroupBoxStyle
    {
        /// <summary>
        /// The title bar appears as a gradient band behind the title text
        /// </summary>
        Default,
        /// <summary>
        /// The title bar consists of a single line of the darkest color in the gradient style at the top of the control
        /// </summary>
        LineAtTop,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ItemState
    {
        Normal,
        Selected,
        Track,
        TrackSelected,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum LayoutStrategy
    {
        HorizontalOverflow,
        HorizontalMaxCol,
        Vertical,
    }

    internal enum RowLayout
    {
        Horizontal,
        Vertical,
    }

    /// <summary>
    /// Each member is a separate bit, so values can be OR-ed together and tested one bit at a time,
    /// as VerticalRuler.EnableRuler does. None also has its own bit and is not zero.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum RulerChange
    {
        /// <summary>
        /// The trailing comments give the qualified name of each member.
        /// </summary>
        None = 0x0001, //RulerChange.None
        LeftMargin = 0x0002, //RulerChange.LeftMargin
        RightMargin = 0x0004, //RulerChange.RightMargin
        TopMargin = 0x0008, //RulerChange.TopMargin
        BottomMargin = 0x0010, //RulerChange.BottomMargin
        LeftIndent = 0x0020, //RulerChange.LeftIndent
        RightIndent = 0x0040, //RulerChange.RightIndent
        TopIndent = 0x0080, //RulerChange.TopIndent
        BottomIndent = 0x0100, //RulerChange.BottomIndent
    }

    /// <summary>
    /// VerticalRuler raises this while a handle is dragged, with the new position, the kind of
    /// change and the previous position.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public delegate void RulerEventHandler(object sender, RulerEventArgs e);

    public enum TabAlign
    {
        Top,
        Bottom,
        Left,
        Right,
    }

    internal enum TabButtonStyle
    {
        LeftScroll,
        RightScroll,
        Close,
    }

    /// <summary>
    /// Order is significant only if the numeric values are stored or compared. Appending keeps the
    /// existing values unchanged.
    /// </summary>
    public enum ToolBarButtonStyle 
    {
        DropDown,
        Push,
        Toggle,
        Separator,
        Control,
    }
}
