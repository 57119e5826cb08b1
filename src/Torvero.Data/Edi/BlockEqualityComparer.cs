namespace Torvero.Data.Edi
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Предоставляет реализацию сравнения <see cref="Block" />.
    /// </summary>
    /// <remarks>
    /// Сравнение блоков будет осуществлено следующим образом:
    /// <para>1. Типы блоков должны соответствовать.</para>
    /// <para>2. Свойства данных блоков должны соответствовать под одинаковым именем и значением.</para>
    /// <para>3. Дополнительные свойства данных блоков должны соответствовать под одинаковым именем и значением независимо от регистра имен.</para>
    /// </remarks>
    public class BlockEqualityComparer : IEqualityComparer<Block>
    {
        /// <summary>
        /// Осуществляет операцию сравнения двух объектов.
        /// </summary>
        /// <param name="x">Первый объект.</param>
        /// <param name="y">Второй объект.</param>
        /// <returns>
        /// Значение true в случае, если оба объекта можно считать равными, иначе, при их различии, значение false.
        /// </returns>
        public bool Equals(Block x, Block y)
        {
            // Exactly one null gives false. When both are null, the next line returns true.
            if ((x==null) ^ (y==null)) return false;
            if (x==null) return true;
            if (!x.Name.Equals(y.Name,System.StringComparison.OrdinalIgnoreCase)) return false;
            if (x.GetType()!=y.GetType()) return false;
            // Blocks of these two types equal only themselves. Two separate instances are never
            // equal, whatever their contents.
            if (x is EMEAS || x is HMEAS) return object.ReferenceEquals(x,y);
            // Both blocks have one type and so one property list. Values come through GetValue, so
            // an unset property equals one set to its default.
            if (x.GetDataProperties().Any(p => !object.Equals(x.GetValue(p.Name),y.GetValue(p.Name)))) return false;
            // Counts are checked before building the key sets, which compare names ignoring case.
            if (x.ExtraProperties.Count!=y.ExtraProperties.Count) return false;
            if (x.ExtraProperties.Count==0) return true;
            var xKeys=new System.Collections.Generic.HashSet<string>(x.ExtraProperties.Keys,System.StringComparer.OrdinalIgnoreCase);
            var yKeys=new System.Collections.Generic.HashSet<string>(y.ExtraProperties.Keys,System.StringComparer.OrdinalIgnoreCase);
            if (!xKeys.SetEquals(yKeys)) return false;
            // Values are compared ignoring case, like the names.
            return x.ExtraProperties.Join(y.ExtraProperties,v=>v.Key,v=>v.Key,(v1,v2)=>System.StringComparer.OrdinalIgnoreCase.Equals(v1.Value,v2.Value),System.StringComparer.OrdinalIgnoreCase).All(v=>v);


        }

        /// <summary>
        /// Рассчитывает HashCode для объекта.
        /// </summary>
        /// <param name="block">Объект, для которого необходимо расчитать HashCode.</param>
        /// <returns>Всегда равен -1.</returns>
        public int GetHashCode(Block block) => -1;
    }
}
