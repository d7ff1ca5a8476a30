namespace Rallatro
{
    /// <summary>
    /// Указывает на методы, которые выполняются при завершении асинхронной операции.
    /// </summary>
    /// <param name="asyncOperation">Объект, описывающий состояние завершенной операции.</param>
    public delegate void AsyncOperationCallback(AsyncOperation asyncOperation);
}
