/*
 * Defines the NORVINO_OKU spreadsheet function. It takes SQL text from its second argument, runs
 * it through the injected unit of work's repository, and returns the single value as a number. Bad
 * input and any exception thrown inside the try block both produce ErrorInvalidValueInFunction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.DataAccess.Contracts;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Implements ICustomFunction directly rather than deriving from FunctionBase. Cancelable
    /// supplies CheckCancelation.
    /// </summary>
    public class NorvinoOkuFunction : Cancelable, ICustomFunction
    {
        private readonly IUnitOfWork _unitOfWork;

        public string Name => "NORVINO_OKU";

        public ParameterType ReturnType => ParameterType.Reference;
        /// <summary>
        /// Each access builds a new two-element array, so the count check below compares against 2.
        /// </summary>
        public ParameterInfo[] Parameters => new[]
        {
            new ParameterInfo(ParameterType.Any), // kontrol edilecek bolge
            new ParameterInfo(ParameterType.Any), // calistirilacak sql sorgusu
        };

        /// <summary>
        /// The function is not marked volatile.
        /// </summary>
        public bool Volatile => false;

        public NorvinoOkuFunction(IUnitOfWork unitOfWork)
        {
            //We have to inject IUnitOfWork.
            _unitOfWork = unitOfWork;
        }

        public ParameterValue Evaluate(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // This runs before the try block, so anything it throws is not caught by the handler
            // below.
            CheckCancelation();
            try
            {
                // An example: a call with one argument gives 1 < 2 and returns an error. Extra
                // arguments beyond two are accepted.
                if (parameters.Count < Parameters.Length)
                    return ParameterValue.ErrorInvalidValueInFunction;
                // If any argument is already an error value, an error is returned instead of
                // running the query.
                if (parameters.Any(parameter => parameter.IsError))
                {
                    return ParameterValue.ErrorInvalidValueInFunction;
                }
                // The text of the second argument is executed as is.
                var sql = parameters[1].TextValue;
                var result = _unitOfWork.NavigatorRepository.ExecuteSingleValue(sql);
                // The repository's single value is returned as a numeric cell value.
                return new ParameterValue() { NumericValue = result };
            }
            catch (Exception)
            {
                // Every exception thrown inside the try block, including query failures, becomes
                // this error value.
                return ParameterValue.ErrorInvalidValueInFunction;
            }
        }

        public string GetName(CultureInfo culture)
        {
            return Name;
        }
    }
}
