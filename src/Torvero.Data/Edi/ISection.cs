namespace Torvero.Data.Edi {
    /// <summary>
    /// Предоставляет информацию о секции данных в EDI-разметке.
    /// </summary>
    public interface ISection {
        /// <summary>
        /// Возвращает основной блок-описатель секции.
        /// </summary>
        Block MainBlock { get; }

        /// <summary>
        /// Возвращает дочерние блоки в секции.
        /// </summary>
        BlockSet Blocks { get; }
    }

    /// <summary>
    /// Предоставляет информацию о секции данных в EDI-разметке с основным блоком типа <typeparamref name="T" />.
    /// </summary>
    /// <typeparam name="T">Тип основного блока секции.</typeparam>
    public interface ISection<out T> where T:Block {
        /// <summary>
        /// Возвращает основной блок-описатель секции.
        /// </summary>
        T MainBlock { get; }

        /// <summary>
        /// Возвращает дочерние блоки в секции.
        /// </summary>
        BlockSet Blocks { get; }
    }
}
