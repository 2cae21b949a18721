/*
 * Carries the same eleven payee values as cysalinPayee1DTO, with the same names and types, each
 * behind a plain get/set property with no validation, so the two classes can be copied member for
 * member.
 */
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System;

namespace mivoBex.Domain
{
    /// <summary>
    /// The attribute lets field-based serializers persist the private fields below, so their names
    /// and types shape the stored form.
    /// </summary>
    [Serializable]
    public class cysalinPayee1
    {
        private string _cysalinPayeeNo;
        private string _cysalinPayeeKind;
        /// <summary>
        /// Nullable year, so a record without a year holds null instead of zero.
        /// </summary>
        private int? _cysalinYear;
        private string _cysalinPayeeName;
        private string _cysalinPayeeRoleNo;
        private string _cysalinPayeePropertyNo;
        private string _cysalinCityID;
        private string _cysalinCityAreaNo;
        /// <summary>
        /// Creation and stop dates are nullable and start as null until set.
        /// </summary>
        private DateTime? _createDate;
        /// <summary>
        /// Held as a string, so whatever text the caller stores is kept without interpretation.
        /// </summary>
        private string _stopFlag;
        private DateTime? _stopDate;
        

        /// <summary>
        /// Creates an empty record in which every field is null, because each one is a string or a
        /// nullable type.
        /// </summary>
        public cysalinPayee1()
        {

        }

        /// <summary>
        /// The exposed name ends in 1 while the field does not, and this name has to stay matched
        /// with the DTO's property for name-based copying.
        /// </summary>
        public string cysalinPayeeNo1
        {
            get { return _cysalinPayeeNo; }
            set { _cysalinPayeeNo = value; }
        }

        public string cysalinPayeeKind
        {
            get { return _cysalinPayeeKind; }
            set { _cysalinPayeeKind = value; }
        }
        public int? cysalinYear
        {
            get { return _cysalinYear; }
            set { _cysalinYear = value; }
        }
        public string cysalinPayeeName
        {
            get { return _cysalinPayeeName; }
            set { _cysalinPayeeName = value; }
        }
        public string cysalinPayeeRoleNo
        {
            get { return _cysalinPayeeRoleNo; }
            set { _cysalinPayeeRoleNo = value; }
        }
        public string cysalinPayeePropertyNo
        {
            get { return _cysalinPayeePropertyNo; }
            set { _cysalinPayeePropertyNo = value; }
        }
        public string cysalinCityID
        {
            get { return _cysalinCityID; }
            set { _cysalinCityID = value; }
        }
        public string cysalinCityAreaNo
        {
            get { return _cysalinCityAreaNo; }
            set { _cysalinCityAreaNo = value; }
        }

        public DateTime? CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
        public string StopFlag
        {
            get { return _stopFlag; }
            set { _stopFlag = value; }
        }
        public DateTime? StopDate
        {
            get { return _stopDate; }
            set { _stopDate = value; }
        }

    }

}
