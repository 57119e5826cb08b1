namespace Torvero.Data.Edi {
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Предоставляет информацию о секции данных в EDI-разметке.
    /// </summary>
    /// <typeparam name="T">Тип основного блока секции.</typeparam>
    /// <remarks>
    /// <para>Секция содержит в себя основной блок и набор дочерних блоков.</para>
    /// </remarks>
    [DebuggerDisplay("{MainBlock.Name} \\{Section\\}")]
    public class Section<T>:ISection<T>, ISection where T:Block {
        /// <summary>
        /// Инициализирует секцию в EDI-разметке.
        /// </summary>
        /// <param name="block">Блок-описатель секции, объявляющий выделение секции в разметке.</param>
        /// <exception cref="ArgumentNullException"><paramref name="block" /> указывает на пустую ссылку.</exception>
        /// <remarks>Дочерние блоки в секцию добавляются посредством свойства <see cref="Section{T}.Blocks" />.</remarks>
        public Section(T block) {
            // Checked before any assignment, so MainBlock is never null on a constructed section.
            if (block==null) throw new ArgumentNullException(nameof(block));
            // The main block is kept apart and is not placed in Blocks.
            this.MainBlock=block;
            // Each section owns a fresh, empty set. The reference cannot be replaced, but its
            // contents stay mutable through Blocks.
            this.Blocks=new BlockSet();
        }
        /// <summary>
        /// Возвращает основной блок-описатель секции, объявляющий выделение секции в разметке.
        /// </summary>
        /// <value>Объект блока.</value>
        public T MainBlock { get; }

        /// <summary>
        /// Возвращает основной блок-описатель секции, объявляющий выделение секции в разметке.
        /// </summary>
        /// <value>Объект блока.</value>
        Block ISection.MainBlock => MainBlock;

        /// <summary>
        /// Возвращает дочерние блоки в секции.
        /// </summary>
        /// <value>Объект хранилища <see cref="BlockSet" />.</value>
        public BlockSet Blocks { get; }
    }



}
