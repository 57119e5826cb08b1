namespace Torvero.MTCorrector
{
    /// <summary>
    /// Хранит значение по умолчанию для типа T
    /// дополнительные параметры конструктора можно предствить статическими свойствами класса
    /// во избежание пересоздания объекта каждодневной обращении к Default.Instance
    /// </summary>
    /// <typeparam name="T">Тип для значения по умолчанию</typeparam>
    public static class Default<T> where T : new()
    {
        /// <summary>
        /// Возвращает значение по умолчанию
        /// </summary>
        public static T Instance { get; } = new T();
    }
}
