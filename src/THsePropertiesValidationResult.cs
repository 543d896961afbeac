/*
 * Wraps one HSE validation code as a TNetworkAccessPropertiesValidationResult, so
 * ValidateProperties can return HSE findings through the common validation interface; Result hands
 * the code back.
 */
using RENNELIX.Common;

namespace RENNELIX
{
    namespace CommLayer
    {

        public class THsePropertiesValidationResult : TNetworkAccessPropertiesValidationResult, RENNELIX.Common.INetworkAccessPropertiesValidationResult
        {
            #region Public Methods

            /// <summary>
            /// If storing the code throws, the base part is disposed before the exception leaves
            /// the constructor.
            /// </summary>
            public THsePropertiesValidationResult(EnumHSENetworkAccessPropertiesValidationResult code)
            {
                bool constructionOk = false;
                try
                {
                    this._resultCode = code;

                    constructionOk = true;
                }
                finally
                {
                    if (!constructionOk)
                    {
                        base.Dispose(true);
                    }
                }
            }

            /// <summary>
            /// Leaves the code at the enum's default, the value 0.
            /// </summary>
            public THsePropertiesValidationResult()
            {
            }


            #endregion

            #region Public Properties

            /// <summary>
            /// Always true for this class.
            /// </summary>
            public override bool IsHseValidationResult()
            {
                bool isHseValidationResult = true;
                return isHseValidationResult;
            }

            public EnumHSENetworkAccessPropertiesValidationResult Result
            {
                get
                {
                    unchecked
                    {
                        return _resultCode;
                    }
                }
            }

            #endregion

            #region Destructor

            /// <summary>
            /// Holds nothing to release; Dispose runs these empty steps and always reaches the base
            /// cleanup through the finally.
            /// </summary>
            private void DisposeHsevalidationresult()
            {
            }

            private void DisposeHsevalidationresultExplicit()
            {
            }

            /// <summary>
            /// Passes the same disposing flag to the base class on both paths.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        DisposeHsevalidationresult();
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                {
                    //other cleanups
                    try
                    {
                        DisposeHsevalidationresultExplicit();
                    }
                    finally
                    {
                        base.Dispose(false);
                    }
                }
            }


            #endregion

            #region private members

            /// <summary>
            /// In this class it is set only by the code constructor and read back through Result.
            /// </summary>
            protected EnumHSENetworkAccessPropertiesValidationResult _resultCode;
            public EnumHSENetworkAccessPropertiesValidationResult m_EnumHSENetworkAccessPropertiesValidationResult;

            #endregion
        }
    }
}
