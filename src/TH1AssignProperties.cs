/*
 * Holds the node address, PD tag, clock sync interval and primary time publisher for an H1
 * assignment. Outside derived classes, instances come only from the two static factories, since
 * the constructor is protected; it sets node 0, an empty tag, interval 0x1 and publisher 0.
 * IsValid then checks the node, the tag and the publisher before use.
 */
using System;

namespace RENNELIX
{
    namespace CommLayerH1
    {
        /// <summary>
        /// Assign properties
        /// </summary>
        /// <remarks>This class defines the data needed for assignment.</remarks>
        public class TH1AssignProperties
        {
            #region Constructor/Destructor

            /// <summary>
            /// No checks happen here; a node or tag outside the limits is stored as given and
            /// caught only by IsValid.
            /// </summary>
            public static TH1AssignProperties NewProperties(byte node,
                                                          string pdTag,
                                                          byte syncInterval,
                                                          byte timePublisher)
            {
                TH1AssignProperties newProperties = null;
                newProperties = new TH1AssignProperties();
                newProperties.Node = node;
                newProperties.PDTag = pdTag;
                newProperties.APClockSyncInterval = syncInterval;
                newProperties.PrimaryAPTimePublisher = timePublisher;

                return newProperties;
            }


            /// <summary>
            /// Leaves APClockSyncInterval at 0x1 and PrimaryAPTimePublisher at 0 from the protected
            /// constructor, and a publisher of 0 passes IsValid.
            /// </summary>
            public static TH1AssignProperties NewDefaultProperties(byte node,
                                                            string pdTag)
            {
                TH1AssignProperties newProperties = null;
                newProperties = new TH1AssignProperties();
                newProperties.Node = node;
                newProperties.PDTag = pdTag;

                return newProperties;
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// Checks run in order and the first failure decides: node, then tag, then publisher;
            /// APClockSyncInterval takes no part.
            /// </summary>
            public bool IsValid()
            {
                bool retVal = true;
                // Both limits are inclusive: node 0x10 (16) and 0xF7 (247) pass, while 0x0F and
                // 0xF8 fail.
                const byte NODE_ADDRESS_MIN = 0x10;
                const byte NODE_ADDRESS_MAX = 0xF7;
                String newPDTag;

                //check nodeaddress
                if (_node < NODE_ADDRESS_MIN || _node > NODE_ADDRESS_MAX)
                {
                    retVal = false;
                }
                //PD Tag null or empty
                else if (string.IsNullOrEmpty(this._PDTag) == retVal)
                {
                    // retVal is still true when this test runs, so the branch is taken exactly
                    // when the tag is null or empty.
                    retVal = false;
                }
                //PDTag length cannot be more than 32 octet.
                else if (_PDTag.Length > 32)
                {
                    // Length counts UTF-16 characters before any trimming, so a 33-character tag
                    // fails even if it ends in spaces.
                    retVal = false;
                }
                //Trimmed PD Tag null or empty
                else if (string.IsNullOrEmpty(newPDTag = _PDTag.Trim(" ".ToCharArray())))
                {
                    // Only space characters are trimmed: "   " fails here, a tag made only of tabs
                    // does not, and "  TT101  " passes with its length of 9.
                    retVal = false;
                }
                else
                {
                    //check primary time publisher
                    //0 valid
                    if (_primaryAPTimePublisher != 0)
                    {
                        //check nodeaddress
                        if (_primaryAPTimePublisher < NODE_ADDRESS_MIN || _primaryAPTimePublisher > NODE_ADDRESS_MAX)
                        {
                            // The publisher uses the same inclusive 0x10 to 0xF7 range as the
                            // node, with 0 accepted as a separate case.
                            retVal = false;
                        }
                        //else retval should have true as initial value.
                        else retVal = true;
                    }
                    else retVal = true;
                }

                return retVal;

            }
            #endregion

            #region Public Properties

            public byte Node
            {
                get
                {
                    unchecked
                    {
                        return _node;
                    }
                }

                // Setters store values without checking, so call IsValid again after changing
                // them.
                set
                {
                    _node = value;
                }
            }

            public string PDTag
            {
                get
                {
                    unchecked
                    {
                        return _PDTag;
                    }
                }

                set
                {
                    _PDTag = value;
                }
            }

            public Byte APClockSyncInterval
            {
                get
                {
                    unchecked
                    {
                        return _APClockSyncInterval;
                    }
                }

                set
                {
                    _APClockSyncInterval = value;
                }
            }

            public byte PrimaryAPTimePublisher
            {
                get
                {
                    unchecked
                    {
                        return _primaryAPTimePublisher;
                    }
                }

                set
                {
                    _primaryAPTimePublisher = value;
                }
            }

            #endregion

            #region Private Attributes

            private byte _node;
            private string _PDTag;
            private Byte _APClockSyncInterval;
            private byte _primaryAPTimePublisher;

            #endregion

            protected TH1AssignProperties()
            {
                _node = 0;
                _PDTag = string.Empty;
                _APClockSyncInterval = 0x1;
                _primaryAPTimePublisher = 0;
            }


        }
    }
}
