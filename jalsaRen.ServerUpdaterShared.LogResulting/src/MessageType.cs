using jalsaRen.ServerUpdaterShared.LogResulting.Data;
using System.Linq;

namespace jalsaRen.ServerUpdaterShared.LogResulting
{
    /// <summary>
    /// Values are stored by name, not number, so renaming a member breaks reading files written
    /// earlier, while renumbering does not. The numbers follow no ordering by update stage: for
    /// example UpdateFailedWhileShuttingDown is 8 and UpdateStarted is 1.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Типовая ошибка - не подключить либы WinRar, нет прав и т.д.
        /// В лог файл просто писать кто трогал(если есть такие данные) и код завершения.
        /// </summary>
        TouchedBeforeUpdateStart = 0,

        /// <summary>
        /// Типовая ошибка - не остановился сервис, не сделан бекап БД
        /// В лог файл просто писать дату и код завершения.
        /// </summary>
        UpdateFailedWhileShuttingDown = 8,

        /// <summary>
        /// Типовая ошибка - не сделан бекап БД
        /// В лог файл писать дату и код завершения(в лог файл writeBackupLog, с привязкой в версии запускающей бинарника).
        /// Писать дату есть ли в директории обновы (в ответ на MessageType).
        /// </summary>
        UpdateFailedWhileBackingUpDatabase = 9,

        /// <summary>
        /// Будет всегда, когда успешно стартовали обновление, по факту.
        /// </summary>
        UpdateStarted = 1,

        /// <summary>
        /// Какие-то файлы не обновились, так как были загружены.
        /// Statistics(jalsaRen.Data.UpdatingStat) - название "Не заменены, так как были загружены".
        /// SqlScript - не выполнено, потомучто отказ .
        /// Убирать "Извините, сервер в обновлении." , писать "Обновления установлены, ретрай".
        /// </summary>
        UpdateCompletedWithSmallErrors = 5,

        /// <summary>
        /// jalsaRen.Data.SessionWorkMode менялся в диалоге - "Не удалось завершить обновление." (показывалось даже сообщение пользователю)
        /// Statistics - сообщение, если возможно.
        /// Критическая ошибка - не остановился сервис, не сделан бекап БД - клиенту(по select from where) показывать диалог - "Критическая ошибка. Обращайтесь в службу поддержки."
        /// </summary>
        UpdateBreakedByFatalErrorWithSmallErrors = 2,

        /// <summary>
        /// jalsaRen.Data.SessionWorkMode НЕ МЕНЯЛСЯ в диалоге - "Не удалось завершить обновление." (показывалось даже сообщение пользователю)
        /// Statistics - сообщение, если возможно.
        /// Критическая ошибка - не остановился сервис, не сделан бекап БД - клиенту(по select from where) показывать диалог - "Критическая ошибка. Обращайтесь в службу поддержки."
        /// </summary>
        UpdateBreakedByFatalErrorWithoutSmallErrors = 3,

        /// <summary>
        /// Ошибка при выполнении sql скриптов.
        /// </summary>
        UpdateRunningWithSmallErrors = 4,

        /// <summary>
        /// Всё ок.
        /// </summary>
        UpdateCompletedWithoutSmallErrors = 6,

        /// <summary>
        /// Сдеалано "Обновления уже свежие этой версии,сбрасываем фаил обновления ".
        /// </summary>
        VersionHasChangedInMeantime = 7
    }
}
