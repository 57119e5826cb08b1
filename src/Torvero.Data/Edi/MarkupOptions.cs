namespace Torvero.Data.Edi
{
    /// <summary>
    /// Предоставляет параметры разбора EDI-разметки.
    /// </summary>
    public class MarkupOptions
    {
        /// <summary>
        /// Параметры разбора по умолчанию.
        /// </summary>
        public static MarkupOptions Default => new MarkupOptions
        {
            AllowSpacesInPropertyAssignments = false,
            AllowEndOfStringProperties = false,
            AllowUnquotedPropertiesInHead = false
        };
        /// <summary>
        /// Возможность разбора свойств, перемежающихся пробелами.
        /// </summary>
        /// <value>Для примера итерации. в <c>ln1   =1 ,   ln2 = 24124</c>.</value>
        public bool AllowSpacesInPropertyAssignments { get; set; }
        /// <summary>
        /// Возможность разбора свойств в конце строки.
        /// </summary>
        /// <value>Для примера итерации. в <c>ln2  =123523 </c> (пробелы в конце).</value>
        public bool AllowEndOfStringProperties { get; set; }
        /// <summary>
        /// Возможность разбора неквацированных имен свойств в заголовочной области.
        /// </summary>
        public bool AllowUnquotedPropertiesInHead { get; set; }
    }
}
