namespace Torvero.Data.Edi
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Предоставляет хранилище блоков.
    /// </summary>
    public class BlockSet : IEnumerable<Block>
    {
        /// <summary>
        /// Uniqueness is decided by BlockEqualityComparer, not by reference. Enumeration order is
        /// whatever HashSet yields, not insertion order.
        /// </summary>
        private readonly HashSet<Block> _store=new HashSet<Block>(new BlockEqualityComparer());

        /// <summary>
        /// Добавляет блок в хранилище.
        /// </summary>
        /// <param name="block">Блок, который необходимо добавить.</param>
        /// <exception cref="ArgumentNullException"><paramref name="block" /> указывает на пустую ссылку.</exception>
        /// <exception cref="InvalidOperationException"><paramref name="block" /> уже существует в хранилище.</exception>
        public void Add(Block block)
        {
            if (block==null) throw new ArgumentNullException(nameof(block));
            // A block equal to one already stored is rejected with an exception rather than
            // silently ignored.
            if (!_store.Add(block)) throw new InvalidOperationException(SR.Section_Block_already_exists_in_section);
        }

        /// <summary>
        /// Добавляет блоки в хранилище.
        /// </summary>
        /// <param name="blocks">Блоки, которые необходимо добавить.</param>
        /// <exception cref="ArgumentNullException"><paramref name="blocks" /> указывает на пустую ссылку.</exception>
        /// <exception cref="InvalidOperationException">Один из элементов <paramref name="blocks" /> уже существует в хранилище.</exception>
        public void AddRange(IEnumerable<Block> blocks)
        {
            if (blocks==null) throw new ArgumentNullException(nameof(blocks));
            // Not atomic: blocks added before a null or duplicate element stay in the set. A
            // repeat within the input itself also throws.
            foreach (var block in blocks) Add(block);
        }

        /// <summary>
        /// Удаляет блок из хранилища.
        /// </summary>
        /// <param name="block">Блок, который необходимо удалить.</param>
        /// <exception cref="ArgumentNullException"><paramref name="block" /> указывает на пустую ссылку.</exception>
        /// <exception cref="InvalidOperationException"><paramref name="block" /> не существует в хранилище.</exception>
        public void Remove(Block block)
        {
            if (block==null) throw new ArgumentNullException(nameof(block));
            if (!_store.Remove(block)) throw new InvalidOperationException(SR.Section_Block_doesnt_exist_in_section);
        }

        /// <summary>
        /// Удаляет блоки из хранилища.
        /// </summary>
        /// <param name="blocks">Блоки, которые необходимо удалить.</param>
        /// <exception cref="ArgumentNullException"><paramref name="blocks" /> указывает на пустую ссылку.</exception>
        /// <exception cref="InvalidOperationException">Один из элементов <paramref name="blocks" /> не существует в хранилище.</exception>
        public void RemoveRange(IEnumerable<Block> blocks)
        {
            if (blocks==null) throw new ArgumentNullException(nameof(blocks));
            // Not atomic: blocks removed before a missing element stay removed. Passing this set
            // as the argument modifies it while it is being enumerated, so the enumerator throws.
            foreach (var block in blocks) Remove(block);
        }

        /// <summary>
        /// Очищает хранилище блоков.
        /// </summary>
        public void Clear() => _store.Clear();

        /// <summary>
        /// Возвращает количество элементов в хранилище.
        /// </summary>
        /// <value>Количество элементов в хранилище.</value>
        public int Count => _store.Count;

        /// <summary>
        /// Возвращает перечислитель, который осуществляет итерацию по хранилищу.
        /// </summary>
        /// <returns>Класс <see cref="IEnumerator{Block}" />, который обеспечивает доступ к содержимому хранилища.</returns>
        public IEnumerator<Block> GetEnumerator() => _store.GetEnumerator();
        /// <summary>
        /// The non-generic enumerator delegates to the generic one, so both walk the same order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
