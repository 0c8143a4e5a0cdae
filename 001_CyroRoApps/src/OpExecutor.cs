using System;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Builder.Framework;

namespace CyroRo.Apps
{
    /// <summary>
    /// Оболочка для вызова операций нижнего уровня с генерацией исключений, отображаемых
    /// в контейнере исключений.
    /// </summary>
    public static class OpExecutor
    {
        /// <summary>
        /// Вызов операции с возможными исключениями бизнес-логики, требующий обертывания в модальное окно.
        /// </summary>
        /// <param name="action">Вызываемый метод.</param>
        /// <returns>true - в случае успеха, иначе при ошибке.</returns>
        public static bool ExecuteBusiness(Action action)
        {
            // Only BusinessException is caught here. Any other exception propagates to the caller
            // without a dialog.
            try
            {
                action();
                return true;
            }
            catch (BusinessException bx)
            {
                DialogBoxCenter.Exception(bx);
                return false;
            }
        }

        /// <summary>
        /// Вызов операции с возможными исключениями бизнес-логики, требующий обертывания в модальное окно.
        /// </summary>
        /// <typeparam name="T">Тип результата операции.</typeparam>
        /// <param name="result">Выходной параметр с результатом операции.</param>
        /// <param name="action">Вызываемый метод.</param>
        /// <returns>true - в случае успеха, иначе при ошибке.</returns>
        public static bool ExecuteBusiness<T>(out T result, Func<T> action)
        {
            try
            {
                result = action();
                return true;
            }
            catch (BusinessException bx)
            {
                DialogBoxCenter.Exception(bx);
                // On failure result is default(T), for example null or 0. Callers must check the
                // return value before using it.
                result = default(T);
                return false;
            }
        }

        /// <summary>
        /// Вызов операции с возможными любыми исключениями, требующий обертывания в модальное окно.
        /// Сообщения о работе системы выражаются в терминах бизнес-логики.
        /// </summary>
        /// <param name="action">Вызываемый метод.</param>
        /// <param name="failureMessage">Общее сообщение об ошибке.</param>
        /// <returns>true - в случае успеха, иначе при ошибке.</returns>
        public static bool ExecuteAny(Action action, string failureMessage)
        {
            // Catches every exception, including programming errors, and shows it with the
            // caller's general failure message.
            try
            {
                action();
                return true;
            }
            catch (Exception exception)
            {
                DialogBoxCenter.Exception(exception, failureMessage);
                return false;
            }
        }
    }
}
