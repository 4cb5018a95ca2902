/*
 * Holds one user code record: a UUID, a code type, an id, a name, ten extra string slots and a
 * user sign, on top of what MObjectAbstract provides. GetCode and SetCode map positions 0 to 11
 * onto CodeId, CodeName and CodeEx1 to CodeEx10, so callers can walk these fields by number. UUID,
 * CodeType and UserSign cannot be reached through that numbering. A position outside 0 to 11
 * throws a CysaRelException of type Logic.
 */
using BRIRITOR.CysaRel.Forms.BaseData;
using BRIRITOR.CysaRel;

namespace BRIRITOR.CysaRel.Forms.BaseData
{
    class MUserCode:MObjectAbstract
    {
        public MUserCode()
            : base()
        {

        }
        /// <summary>
        /// The flag goes to MObjectAbstract unchanged, and its effect is defined there.
        /// </summary>
        public MUserCode(bool isSetAdd)
            : base(isSetAdd)
        {


        }
        string uUID;

        public string UUID
        {
            get { return uUID; }
            set { uUID = value; }
        }
        /// <summary>
        /// CodeType has no position in GetCode or SetCode.
        /// </summary>
        string codeType;

        public string CodeType
        {
            get { return codeType; }
            set { codeType = value; }
        }
        /// <summary>
        /// CodeId is position 0 in GetCode and SetCode.
        /// </summary>
        string codeId;

        public string CodeId
        {
            get { return codeId; }
            set { codeId = value; }
        }
        /// <summary>
        /// CodeName is position 1 in GetCode and SetCode.
        /// </summary>
        string codeName;

        public string CodeName
        {
            get { return codeName; }
            set { codeName = value; }
        }
        /// <summary>
        /// The extra slots CodeEx1 to CodeEx10 take positions 2 to 11, so CodeExN sits at N+1. For
        /// example, CodeEx7 is position 8.
        /// </summary>
        string codeEx1;

        public string CodeEx1
        {
            get { return codeEx1; }
            set { codeEx1 = value; }
        }
        string codeEx2;

        public string CodeEx2
        {
            get { return codeEx2; }
            set { codeEx2 = value; }
        }
        string codeEx3;

        public string CodeEx3
        {
            get { return codeEx3; }
            set { codeEx3 = value; }
        }
        string codeEx4;

        public string CodeEx4
        {
            get { return codeEx4; }
            set { codeEx4 = value; }
        }
        string codeEx5;

        public string CodeEx5
        {
            get { return codeEx5; }
            set { codeEx5 = value; }
        }
        string codeEx6;

        public string CodeEx6
        {
            get { return codeEx6; }
            set { codeEx6 = value; }
        }
        string codeEx7;

        public string CodeEx7
        {
            get { return codeEx7; }
            set { codeEx7 = value; }
        }
        string codeEx8;

        public string CodeEx8
        {
            get { return codeEx8; }
            set { codeEx8 = value; }
        }
        string codeEx9;

        public string CodeEx9
        {
            get { return codeEx9; }
            set { codeEx9 = value; }
        }
        string codeEx10;

        public string CodeEx10
        {
            get { return codeEx10; }
            set { codeEx10 = value; }
        }
        /// <summary>
        /// UserSign has no position in GetCode or SetCode.
        /// </summary>
        string userSign;

        public string UserSign
        {
            get { return userSign; }
            set { userSign = value; }
        }

        /// <summary>
        /// Returns the field stored at the given position. A field that was never set comes back as
        /// null rather than raising an error. For example, GetCode(11) returns CodeEx10, while
        /// GetCode(12) or GetCode(-1) falls through to the exception.
        /// </summary>
        public string GetCode(int myNumber)
        {
            switch (myNumber)
            {
                case 0:
                    return this.CodeId;
                case 1:
                    return this.CodeName;
                case 2:
                    return this.CodeEx1;
                case 3:
                    return this.CodeEx2;
                case 4:
                    return this.CodeEx3;
                case 5:
                    return this.CodeEx4;
                case 6:
                    return this.CodeEx5;
                case 7:
                    return this.CodeEx6;
                case 8:
                    return this.CodeEx7;
                case 9:
                    return this.CodeEx8;
                case 10:
                    return this.CodeEx9;
                case 11:
                    return this.CodeEx10;
                // Any position outside 0 to 11 ends here. The message says the code-generation
                // rule number is wrong.
                default:
                    throw new CysaRelException(
                       BRIRITOR.Common.ExceptionType.Logic, "输入代码生成规则序号错误！");
            }
        }

        /// <summary>
        /// Writes to the field at the given position. The mapping here must match the one in
        /// GetCode, or a value written by position would be read back from a different field. A
        /// null value is stored as given.
        /// </summary>
        public void SetCode(int myNumber, string myValue)
        {
            switch (myNumber)
            {
                case 0:
                    this.CodeId = myValue;
                    break;
                case 1:
                    this.CodeName = myValue;
                    break;
                case 2:
                    this.CodeEx1 = myValue;
                    break;
                case 3:
                    this.CodeEx2 = myValue;
                    break;
                case 4:
                    this.CodeEx3 = myValue;
                    break;
                case 5:
                    this.CodeEx4 = myValue;
                    break;
                case 6:
                    this.CodeEx5 = myValue;
                    break;
                case 7:
                    this.CodeEx6 = myValue;
                    break;
                case 8:
                    this.CodeEx7 = myValue;
                    break;
                case 9:
                    this.CodeEx8 = myValue;
                    break;
                case 10:
                    this.CodeEx9 = myValue;
                    break;
                case 11:
                    this.CodeEx10 = myValue;
                    break;
                // An out-of-range position throws before any field is assigned, so the object is
                // left unchanged.
                default:
                    throw new CysaRelException(
                       BRIRITOR.Common.ExceptionType.Logic, "输入代码生成规则序号错误！");
            }
        }
    }
}
