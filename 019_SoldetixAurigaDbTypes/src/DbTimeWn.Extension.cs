/*
 * Min and Max pick the earlier or later of two DbTimeWn values, throwing through CheckPoint when
 * either operand holds no value.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
namespace Soldetix.Auriga.Db.Types {
	partial struct DbTimeWn {

		public static DbTimeWn Min(DbTimeWn op1, DbTimeWn op2) {
			// Op1 is checked first, so when both are null the error names op1.
			if (!op1._native.HasValue)
				throw CheckPoint.ParameterDataTypeIsNull("op1");
			if (!op2._native.HasValue)
				throw CheckPoint.ParameterDataTypeIsNull("op2");
			// On equal times op1 is returned.
			return op1._native.Value <= op2._native.Value ? op1 : op2;
		}

		public static DbTimeWn Max(DbTimeWn op1, DbTimeWn op2) {
			if (!op1._native.HasValue)
				throw CheckPoint.ParameterDataTypeIsNull("op1");
			if (!op2._native.HasValue)
				throw CheckPoint.ParameterDataTypeIsNull("op2");
			// On equal times op1 is returned here as well.
			return op1._native.Value >= op2._native.Value ? op1 : op2;
		}
	}
}
