/*
 * Shared enums and one interop struct: button sets, sort, textbox and search modes, tree actions,
 * HRESULT codes and taskbar thumbnail settings. ERIBButtonTypes and ThumbButtonOptions are flags
 * combined with |. ThumbButton carries its mask and options to native code in a sequential layout.
 */
namespace QuariNex.Controls.Wpf.Common
{
    using System;

    /// <summary>
    /// Specified the direction of arrow for CALBETONumericUpDown
    /// </summary>
    public enum ERIBArrowDirection
    {
        Left,
        Right
    }

    /// <summary>
    /// Buttons in CALBETOMessageBox
    /// </summary>
    [FlagsAttribute]
    public enum ERIBButtonTypes
    {
        /// <summary>
        /// Each value is its own bit, so buttons combine: OK | Cancel is 3, and Yes | No | Cancel
        /// is 14. None is bit 1024 rather than zero, so an empty combination and None are different
        /// values.
        /// </summary>
        OK = 1,
        Cancel = 2,
        Yes = 4,
        No = 8,
        Apply = 16,
        Save = 32,
        Abort = 64,
        Retry = 128,
        Ignore = 256,
        Print = 512,
        None = 1024,
        Reset = 2048
    }

    /// <summary>
    /// Specifies the Sort direction in the CALBETOSortableGrid
    /// </summary>
    public enum ERIBSortDirection
    {
        Ascending,
        Descending,
        /// <summary>
        /// None is declared last, so a default-initialised value is Ascending, not None.
        /// </summary>
        None
    }

    /// <summary>
    /// Specifies the type of the textbox in CALBETOTextbox
    /// </summary>
    public enum ERIBTextBoxType
    {
        Numeric,
        NumericInt,
        NumericDbl,
        Letters,
        AlphaNumberic,
        Punctuation
    }

    /// <summary>
    /// Indicates the mode of SearchBox
    /// </summary>
    public enum ESearchMode
    {
        OnSearch,
        OnClear
    }

    /// <summary>
    /// Indicates the action for ItemsControl
    /// </summary>
    public enum ESearchTrigger
    {
        OnLostFocus,
        OnTextChanged,
        OnButtonClicked,
        OnDeferTextChanged
    }

    /// <summary>
    /// Indicates the action for CALBETOTreeView
    /// </summary>
    public enum ETreeAction
    {
        Select,
        Expand,
        Contract,
        ExpandCascade
    }

    /// <summary>
    /// Result of an HRESULT
    /// </summary>
    public enum HResult
    {
        /// <summary>
        /// Failure codes have the high bit set, so they are written as unchecked int casts and are
        /// negative. Ok and False are non-negative.
        /// </summary>
        Ok = 0x0000,
        False = 0x0001,
        InvalidArguments = unchecked((int)0x80070057),
        OutOfMemory = unchecked((int)0x8007000E),
        NoInterface = unchecked((int)0x80004002),
        Fail = unchecked((int)0x80004005),
        ElementNotFound = unchecked((int)0x80070490),
        TypeElementNotFound = unchecked((int)0x8002802B),
        NoObject = unchecked((int)0x800401E5),
        /// <summary>
        /// Win32ErrorCanceled is the bare Win32 code 1223. Canceled is that code wrapped as an
        /// HRESULT, since 0x4C7 equals 1223.
        /// </summary>
        Win32ErrorCanceled = 1223,
        Canceled = unchecked((int)0x800704C7),
        ResourceInUse = unchecked((int)0x800700AA),
        AccessDenied = unchecked((int)0x80030005)
    }

    /// <summary>
    /// Specify the options of SetTabProperties method
    /// </summary>
    public enum SetTabPropertiesOption
    {
        /// <summary>
        /// Each option is a single bit, so options can be OR-ed together, with None as zero.
        /// </summary>
        None = 0x0,
        UseAppThumbnailAlways = 0x1,
        UseAppThumbnailWhenActive = 0x2,
        UseAppPeekAlways = 0x4,
        UseAppPeekWhenActive = 0x8,
    }

    /// <summary>
    /// Specify the Taskbar Progress Bar Status
    /// </summary>
    public enum TaskbarProgressBarStatus
    {
        /// <summary>
        /// Apart from NoProgress, which is zero, each status is a distinct bit.
        /// </summary>
        NoProgress = 0x0,
        Indeterminate = 0x1,
        Normal = 0x2,
        Error = 0x4,
        Paused = 0x8
    }

    /// <summary>
    /// The ThumbButton structure defines the attributes, image, bitmap, and tooltip for a toolbar button embedded in a Taskbar button thumbnail.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public struct ThumbButton
    {
        internal const int Clicked = 0x1800;

        /// <summary>
        /// Sequential layout keeps the fields in declared order for marshaling. The mask and the
        /// flags cross as 4-byte unsigned values.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        internal ThumbButtonMask Mask;

        internal uint Id;

        internal uint Bitmap;

        internal IntPtr Icon;

        /// <summary>
        /// Tip is marshaled inline as a fixed 260-character buffer, so longer text is truncated.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string Tip;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        internal ThumbButtonOptions Flags;
    }

    /// <summary>
    /// Flags that mask Taskbar TabButton properties
    /// </summary>
    public enum ThumbButtonMask
    {
        Bitmap = 0x1,

        Icon = 0x2,

        Tooltip = 0x4,

        THB_FLAGS = 0x8,
    }

    /// <summary>
    /// Flags that set display options for Taskbar Tab Button
    /// </summary>
    [FlagsAttribute]
    public enum ThumbButtonOptions
    {
        /// <summary>
        /// Enabled is zero, meaning no option bits are set, so HasFlag(Enabled) is true for every
        /// value.
        /// </summary>
        Enabled = 0,

        Disabled = 0x1,

        DismissOnClick = 0x2,

        NoBackground = 0x4,

        Hidden = 0x8,

        NonInteractive = 0x10
    }
}
