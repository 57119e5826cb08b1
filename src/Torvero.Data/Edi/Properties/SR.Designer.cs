using System.Reflection;

namespace Torvero.Data.Edi {
    using System.Diagnostics;
    using System.Resources;
    using System.Globalization;   
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    
    [CompilerGenerated()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode()]
    internal class SR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SR() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Torvero.Data.Edi.Properties.SR", typeof(SR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string EdiReader_ReadBlockName_InvalidSymbolInDataBlock {
            get {
                return ResourceManager.GetString("EdiReader_ReadBlockName_InvalidSymbolInDataBlock", resourceCulture);
            }
        }
        
        internal static string EdiReader_ReadBlockName_NameCannotBeEmpty {
            get {
                return ResourceManager.GetString("EdiReader_ReadBlockName_NameCannotBeEmpty", resourceCulture);
            }
        }

        internal static string EdiReader_ReadInt32_CannotReadInt {
            get {
                return ResourceManager.GetString("EdiReader_ReadInt32_CannotReadInt", resourceCulture);
            }
        }
        
        internal static string EdiReader_ReadProperties_UnexpectedEndOfFile {
            get {
                return ResourceManager.GetString("EdiReader_ReadProperties_UnexpectedEndOfFile", resourceCulture);
            }
        }
        
        internal static string EdiReader_ReadProperty_InvalidPropertyValueAssingnmentSymbol {
            get {
                return ResourceManager.GetString("EdiReader_ReadProperty_InvalidPropertyValueAssingnmentSymbol", resourceCulture);
            }
        }
        
        internal static string EdiReader_ReadPropertyName_UnexpectableSymbolInPropertyName {
            get {
                return ResourceManager.GetString("EdiReader_ReadPropertyName_UnexpectableSymbolInPropertyName", resourceCulture);
            }
        }
        
        internal static string EdiReader_ReadString_CannotReadString {
            get {
                return ResourceManager.GetString("EdiReader_ReadString_CannotReadString", resourceCulture);
            }
        }
        
        internal static string EdiReader_SkipWhiteSpaces_UnexpectableSymbolInsteadOfSpace {
            get {
                return ResourceManager.GetString("EdiReader_SkipWhiteSpaces_UnexpectableSymbolInsteadOfSpace", resourceCulture);
            }
        }
        
        internal static string EdiReader_TryReadComment_CommentSectionEndNotFound {
            get {
                return ResourceManager.GetString("EdiReader_TryReadComment_CommentSectionEndNotFound", resourceCulture);
            }
        }
        
        internal static string EdiValidator_ValidateBlock_InvalidBlockName {
            get {
                return ResourceManager.GetString("EdiValidator_ValidateBlock_InvalidBlockName", resourceCulture);
            }
        }
        
        internal static string EdiValidator_ValidateBlockType_InvalidBlockName_RegularBlockExpected {
            get {
                return ResourceManager.GetString("EdiValidator_ValidateBlockType_InvalidBlockName_RegularBlockExpected", resourceCulture);
            }
        }
        
        internal static string EdiValidator_ValidateBlockType_InvalidBlockName_SectionExpected {
            get {
                return ResourceManager.GetString("EdiValidator_ValidateBlockType_InvalidBlockName_SectionExpected", resourceCulture);
            }
        }

        internal static string EdiValidator_ValidateDataSection_DEFINEMEAS_MUST_CONTAIN_ONLY_EMEAS_AND_HMEAS {
            get {
                return ResourceManager.GetString("EdiValidator_ValidateDataSection_DEFINEMEAS_MUST_CONTAIN_ONLY_EMEAS_AND_HMEAS", resourceCulture);
            }
        }
        
        internal static string EdiValidator_ValidateDataSection_InvalidSectionName {
            get {
                return ResourceManager.GetString("EdiValidator_ValidateDataSection_InvalidSectionName", resourceCulture);
            }
        }        
        internal static string EdiWriter_WriteName_BlockNamesMustBeNotEmpty {
            get {
                return ResourceManager.GetString("EdiWriter_WriteName_BlockNamesMustBeNotEmpty", resourceCulture);
            }
        }
        
        internal static string EdiWriter_WriteProperty_PropertyNamesMustBeNotEmpty {
            get {
                return ResourceManager.GetString("EdiWriter_WriteProperty_PropertyNamesMustBeNotEmpty", resourceCulture);
            }
        }
        
        internal static string Extensions_NaNIterate_DataCountInvalid {
            get {
                return ResourceManager.GetString("Extensions_NaNIterate_DataCountInvalid", resourceCulture);
            }
        }

        internal static string Section_Block_already_exists_in_section {
            get {
                return ResourceManager.GetString("Section_Block_already_exists_in_section", resourceCulture);
            }
        }

        internal static string Section_Block_doesnt_exist_in_section {
            get {
                return ResourceManager.GetString("Section_Block_doesnt_exist_in_section", resourceCulture);
            }
        }
    }
}
