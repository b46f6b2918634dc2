/*
 * Builds named, typed DbParameters for stored-procedure calls. Each public helper turns a null
 * value into DBNull.Value and hands off to GetParameter. GetParameter takes an empty parameter of
 * the connected database's own kind from IDataProvider and sets its name, value and DbType.
 */
using System;
using System.Data;
using System.Data.Common;
using BRARERIX.Entity.Data;

namespace BRARERIX.Data
{
    /// <summary>
    /// Named, typed parameters for stored procedures, made by the configured data provider.
    /// </summary>
    public static class DataProviderExtensions
    {
        public static DbParameter GetInt32Parameter(this IDataProvider dataProvider, string parameterName, int? parameterValue)
        {
            // DBNull.Value is how an ADO.NET parameter carries SQL NULL, so a null int? is sent as
            // NULL.
            return GetParameter(dataProvider, DbType.Int32, parameterName, parameterValue.HasValue ? (object)parameterValue.Value : DBNull.Value);
        }

        public static DbParameter GetStringParameter(this IDataProvider dataProvider, string parameterName, string parameterValue)
        {
            return GetParameter(dataProvider, DbType.String, parameterName, parameterValue != null ? (object)parameterValue : DBNull.Value);
        }

        private static DbParameter GetParameter(IDataProvider dataProvider, DbType dbType, string parameterName, object parameterValue)
        {
            var parameter = dataProvider.GetParameter();
            parameter.ParameterName = parameterName;
            parameter.Value = parameterValue;
            parameter.DbType = dbType;
            return parameter;
        }
    }
}
