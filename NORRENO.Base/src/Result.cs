using System;

namespace NORRENO.Base
{
    public struct Result
    {
        /// <summary>
        /// Only non-error results come through here; an Error needs a code, so it must use the
        /// ushort constructor.
        /// </summary>
        internal Result(ResultType type)
        {
            if (type == ResultType.Error)
                throw new Exception("Use other costructor");
            Type = type;
            Code = 0;
        }

        /// <summary>
        /// Any code, including 0, makes an Error result.
        /// </summary>
        internal Result(ushort code)
        {
            Type = ResultType.Error;
            Code = code;
        }
        /// <summary>
        /// Тип результата раобты
        /// </summary>
        public ResultType Type { get; internal set; }
        /// <summary>
        /// Если ошибка, то код ошибки, для других результатов == 0
        /// </summary>
        public ushort Code { get; internal set; }

        /// <summary>
        /// Общая ошибка неизвестной причины (пакет не отправлен)
        /// </summary>
        public static Result UnknownError { get; private set; } = new Result(ResultType.UnknownError);

        public override string ToString()
        {
            // Errors print as type plus code; other results print only the type.
            return Type == ResultType.Error ? $"{Type} : Code {Code}" : Type.ToString();
        }
    }
}
