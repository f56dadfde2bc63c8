namespace ALROREN.Model
{
    // JSON answers of the screens' AJAX actions, named like the anonymous answers of the
    // controllers beside them ({ Success }, { Success, Message }, { Guid }).

    public class JsonResponse<T>
    {
        public JsonResponse(T success) { Success = success; }
        public T Success { get; set; }
    }

    public class Result<T>
    {
        public Result(T success) { Success = success; }
        public T Success { get; set; }
    }

    public class RetornoModel<T>
    {
        public RetornoModel(T success) { Success = success; }
        public T Success { get; set; }
    }

    public class JsonResponse<T1, T2>
    {
        public JsonResponse(T1 success, T2 message) { Success = success; Message = message; }
        public T1 Success { get; set; }
        public T2 Message { get; set; }
    }

    /// <summary>A refused request: Success is always false and Message tells why.</summary>
    public class ErrorResult<T>
    {
        public ErrorResult(T message) { Message = message; }
        public bool Success => false;
        public T Message { get; set; }
    }

    /// <summary>Answer of an export request: the Guid that later fetches the file.</summary>
    public class GuidResult<T>
    {
        public GuidResult(T guid) { Guid = guid; }
        public T Guid { get; set; }
    }

    public class KeyValueModel<TKey, TValue>
    {
        public KeyValueModel(TKey key, TValue value) { Key = key; Value = value; }
        public TKey Key { get; set; }
        public TValue Value { get; set; }
    }

    /// <summary>Answer of a save: the flag, the record's name and Guid and the form errors.</summary>
    public class SaveResult<T1, T2, T3, T4>
    {
        public SaveResult(T1 success, T2 nome, T3 guid, T4 errors)
        {
            Success = success;
            Nome = nome;
            Guid = guid;
            Errors = errors;
        }

        public T1 Success { get; set; }
        public T2 Nome { get; set; }
        public T3 Guid { get; set; }
        public T4 Errors { get; set; }
    }
}
