namespace EstimateMacro
{
    /// <summary>
    /// Inputbox定义的选择类型
    /// </summary>
    public class OptionType
    {
    }
}
