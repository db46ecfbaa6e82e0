namespace Allevex.CalsaTix.Core.Skin.Grid
{
    /// <summary>
    /// Значения Field.Visibility: 0 - поле скрыто
    /// </summary>
    public static class FieldVisibility
    {
        /// <summary>
        /// Поле показывается всегда
        /// </summary>
        public const int Always = 1;

        /// <summary>
        /// Поле показывается, только если значение не пустое
        /// </summary>
        public const int WhenNotEmpty = 2;
    }
}
