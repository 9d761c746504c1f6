using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void SetLegendStyle(calbeto.TeldaLorCtrl* control, int nVAlign, int nHAlign, uint crBGColor, [MarshalAs(UnmanagedType.U1)] bool bDockInsidePlotArea, CFont* pFont)
    {
        calbeto.TeldaLorWrapper wrapper = calbeto.TeldaLorWrapper.GetInstance((uint)(*(int*)((byte*)control + 132)));
        if (wrapper == null)
        {
            return;
        }
        Visifire.Charts.Chart chart = wrapper._wpfControl;
        if (chart == null)
        {
            return;
        }
        foreach (Visifire.Charts.Legend legend in chart.Legends)
        {
            switch (nVAlign)
            {
                case 0:
                    legend.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    break;
                case 1:
                    legend.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    break;
                case 2:
                    legend.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    break;
                case 3:
                    legend.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    break;
            }
            switch (nHAlign)
            {
                case 0:
                    legend.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
                case 1:
                    legend.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case 2:
                    legend.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case 3:
                    legend.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    break;
            }
            legend.DockInsidePlotArea = bDockInsidePlotArea;
            System.Windows.Media.Color background = System.Windows.Media.Color.FromRgb((byte)(crBGColor & 255u), (byte)((crBGColor >> 8) & 255u), (byte)((crBGColor >> 16) & 255u));
            legend.Background = new System.Windows.Media.SolidColorBrush(background);
            if (pFont != null)
            {
                System.Drawing.Font font = System.Drawing.Font.FromHfont(new System.IntPtr(GdiObjectGetSafeHandle((CGdiObject*)pFont)));
                legend.FontFamily = new System.Windows.Media.FontFamily(font.FontFamily.GetName(0));
                legend.FontSize = (double)font.Size;
            }
        }
    }

    internal static unsafe void EnableDataPointLabels(calbeto.TeldaLorCtrl* control, [MarshalAs(UnmanagedType.U1)] bool bEnable)
    {
        calbeto.TeldaLorWrapper wrapper = calbeto.TeldaLorWrapper.GetInstance((uint)(*(int*)((byte*)control + 132)));
        if (wrapper == null)
        {
            return;
        }
        Visifire.Charts.Chart chart = wrapper._wpfControl;
        if (chart == null)
        {
            return;
        }
        foreach (Visifire.Charts.DataSeries series in chart.Series)
        {
            foreach (Visifire.Charts.IDataPoint item in series.DataPoints)
            {
                Visifire.Charts.DataPoint point = (Visifire.Charts.DataPoint)item;
                if (point != null)
                {
                    point.LabelEnabled = bEnable;
                }
            }
        }
    }

    internal static unsafe void SetDataPointLabelStyle(calbeto.TeldaLorCtrl* control, int nStyle, int nAngle, CFont* pFont)
    {
        calbeto.TeldaLorWrapper wrapper = calbeto.TeldaLorWrapper.GetInstance((uint)(*(int*)((byte*)control + 132)));
        if (wrapper == null)
        {
            return;
        }
        Visifire.Charts.Chart chart = wrapper._wpfControl;
        if (chart == null)
        {
            return;
        }
        foreach (Visifire.Charts.DataSeries series in chart.Series)
        {
            foreach (Visifire.Charts.IDataPoint item in series.DataPoints)
            {
                Visifire.Charts.DataPoint point = (Visifire.Charts.DataPoint)item;
                if (point == null)
                {
                    return;
                }
                point.LabelAngle = (double)nAngle;
                if (pFont != null)
                {
                    using (System.Drawing.Font font = System.Drawing.Font.FromHfont(new System.IntPtr(GdiObjectGetSafeHandle((CGdiObject*)pFont))))
                    {
                        point.LabelFontFamily = new System.Windows.Media.FontFamily(font.FontFamily.GetName(0));
                        point.LabelFontSize = (double)font.Size;
                    }
                }
                switch (nStyle)
                {
                    case 0:
                        point.LabelStyle = Visifire.Charts.LabelStyles.OutSide;
                        break;
                    case 1:
                        point.LabelStyle = Visifire.Charts.LabelStyles.Inside;
                        break;
                    case 2:
                        point.LabelStyle = null;
                        point.LabelAngle = 0d;
                        point.LabelBackground = null;
                        break;
                }
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateChart(calbeto.TeldaLorCtrl* control, int nHeight, int nWidth, CWnd* pParent)
    {
        Visifire.Charts.Chart chart = calbeto.TeldaLorWrapper.CreateChart(nHeight, nWidth);
        return chart != null;
    }

    internal static unsafe void EnableAxis(calbeto.TeldaLorCtrl* control, int nAxisType, [MarshalAs(UnmanagedType.U1)] bool bEnable)
    {
        calbeto.TeldaLorWrapper wrapper = calbeto.TeldaLorWrapper.GetInstance((uint)(*(int*)((byte*)control + 132)));
        if (wrapper == null)
        {
            return;
        }
        Visifire.Charts.Chart chart = wrapper._wpfControl;
        if (chart == null)
        {
            return;
        }
        Visifire.Charts.Axis axis = null;
        if (nAxisType == 2)
        {
            foreach (Visifire.Charts.Axis axisX in chart.AxesX)
            {
                axis = axisX;
                break;
            }
        }
        else
        {
            foreach (Visifire.Charts.Axis axisY in chart.AxesY)
            {
                if ((int)axisY.AxisType == nAxisType)
                {
                    axis = axisY;
                    break;
                }
            }
        }
        if (axis != null)
        {
            axis.Enabled = bEnable;
        }
    }

    internal static unsafe void EnableAxisLabels(calbeto.TeldaLorCtrl* control, int nAxisType, [MarshalAs(UnmanagedType.U1)] bool bEnable)
    {
        calbeto.TeldaLorWrapper wrapper = calbeto.TeldaLorWrapper.GetInstance((uint)(*(int*)((byte*)control + 132)));
        if (wrapper == null)
        {
            return;
        }
        Visifire.Charts.Chart chart = wrapper._wpfControl;
        if (chart == null)
        {
            return;
        }
        Visifire.Charts.Axis axis = null;
        if (nAxisType == 2)
        {
            foreach (Visifire.Charts.Axis axisX in chart.AxesX)
            {
                axis = axisX;
                break;
            }
        }
        else
        {
            foreach (Visifire.Charts.Axis axisY in chart.AxesY)
            {
                if ((int)axisY.AxisType == nAxisType)
                {
                    axis = axisY;
                    break;
                }
            }
        }
        if (axis != null)
        {
            axis.AxisLabels.Enabled = bEnable;
        }
    }

    internal static unsafe void SetAxisLabelStyle(calbeto.TeldaLorCtrl* control, int nAxisType, int nAngle, int nTextAlign, CFont* pFont)
    {
        calbeto.TeldaLorWrapper wrapper = calbeto.TeldaLorWrapper.GetInstance((uint)(*(int*)((byte*)control + 132)));
        if (wrapper == null)
        {
            return;
        }
        Visifire.Charts.Chart chart = wrapper._wpfControl;
        if (chart == null)
        {
            return;
        }
        Visifire.Charts.Axis axis = null;
        if (nAxisType == 2)
        {
            foreach (Visifire.Charts.Axis axisX in chart.AxesX)
            {
                axis = axisX;
                break;
            }
        }
        else
        {
            foreach (Visifire.Charts.Axis axisY in chart.AxesY)
            {
                if ((int)axisY.AxisType == nAxisType)
                {
                    axis = axisY;
                    break;
                }
            }
        }
        if (axis == null)
        {
            return;
        }
        axis.AxisLabels.Angle = (double)nAngle;
        switch (nTextAlign)
        {
            case 0:
                axis.AxisLabels.TextAlignment = System.Windows.TextAlignment.Center;
                break;
            case 1:
                axis.AxisLabels.TextAlignment = System.Windows.TextAlignment.Justify;
                break;
            case 2:
                axis.AxisLabels.TextAlignment = System.Windows.TextAlignment.Right;
                break;
            case 3:
                axis.AxisLabels.TextAlignment = System.Windows.TextAlignment.Left;
                break;
        }
        if (pFont != null)
        {
            System.Drawing.Font font = System.Drawing.Font.FromHfont(new System.IntPtr(GdiObjectGetSafeHandle((CGdiObject*)pFont)));
            axis.AxisLabels.FontFamily = new System.Windows.Media.FontFamily(font.FontFamily.GetName(0));
            axis.AxisLabels.FontSize = (double)font.Size;
        }
    }
}
