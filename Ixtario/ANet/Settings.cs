using AHash;

namespace Ixtario.ANet
{
    /// <summary>
    /// Моменты в работе с ТР.
    /// </summary>
    public enum TypeOfAcknowledge
    {
        /// <summary>
        /// Неизвестно
        /// </summary>
        None,
        /// <summary>
        /// Сообщение не прошло валидацию протокола
        /// </summary>
        NotValidProto,
        /// <summary>
        /// Контрольная сумма не прошла валидацию
        /// </summary>
        NotValidHash,
        /// <summary>
        /// Не пройдена валидация ключа(если ключ и не дошел)
        /// </summary>
        NotValidKey,
        /// <summary>
        /// Неверный тип сообщения
        /// </summary>
        NotValidType,
        /// <summary>
        /// Неверный идентификатор КА
        /// </summary>
        NotValidID,
        /// <summary>
        /// Неверный IP-адрес КА
        /// </summary>
        NotValidIP,
        /// <summary>
        /// ok для квитирования на транспортом уровне.
        /// </summary>
        TransportYes,
        /// <summary>
        /// Квитирование на прикладном уровне - все хорошо
        /// </summary>
        AppliedYes,
        /// <summary>
        /// Квитирование на прикладном уровне - все плохо - данные не консистентны
        /// </summary>
        AppliedNo,
        /// <summary>
        /// Квитирование на прошедшее рукопожатие.
        /// </summary>
        GreetingYes
    }
    /// <summary>
    /// Тип посылки.
    /// </summary>
    public enum TypeOfPocket
    {
        /// <summary>
        /// Отсутствует
        /// </summary>
        None,
        /// <summary>
        /// Рукопожатие
        /// </summary>
        Greeting,
        /// <summary>
        /// Квитирование
        /// </summary>
        Acknowledge,
        /// <summary>
        /// Тестовая посылка
        /// </summary>
        Test,
        /// <summary>
        /// Применение
        /// </summary>
        Applied,
        /// <summary>
        /// Ключ RSA
        /// </summary>
        RSAKey,
        /// <summary>
        /// Ключ Rijndael
        /// </summary>
        RijndaelKey
    }
}
