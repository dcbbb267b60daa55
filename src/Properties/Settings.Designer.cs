/*
 * User settings of the docker panel (Settings.Default), generated from Settings.settings.
 * Lengths are millimetre strings; combo boxes are stored as indexes.
 */
namespace LaserTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LaserType {
            get {
                return ((int)(this["LaserType"]));
            }
            set {
                this["LaserType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LaserTypeExtendSize {
            get {
                return ((bool)(this["LaserTypeExtendSize"]));
            }
            set {
                this["LaserTypeExtendSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LabelXSize {
            get {
                return ((string)(this["LabelXSize"]));
            }
            set {
                this["LabelXSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LabelYSize {
            get {
                return ((string)(this["LabelYSize"]));
            }
            set {
                this["LabelYSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LabelHoleSize {
            get {
                return ((string)(this["LabelHoleSize"]));
            }
            set {
                this["LabelHoleSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LabelCornerRadius {
            get {
                return ((string)(this["LabelCornerRadius"]));
            }
            set {
                this["LabelCornerRadius"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string TbxOriginOffsetX {
            get {
                return ((string)(this["TbxOriginOffsetX"]));
            }
            set {
                this["TbxOriginOffsetX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string TbxOriginOffsetY {
            get {
                return ((string)(this["TbxOriginOffsetY"]));
            }
            set {
                this["TbxOriginOffsetY"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string TbxCopyOffsetX {
            get {
                return ((string)(this["TbxCopyOffsetX"]));
            }
            set {
                this["TbxCopyOffsetX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string TbxCopyOffsetY {
            get {
                return ((string)(this["TbxCopyOffsetY"]));
            }
            set {
                this["TbxCopyOffsetY"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public string TbxCopyCountX {
            get {
                return ((string)(this["TbxCopyCountX"]));
            }
            set {
                this["TbxCopyCountX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public string TbxCopyCountY {
            get {
                return ((string)(this["TbxCopyCountY"]));
            }
            set {
                this["TbxCopyCountY"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public string TextBox_Intensity {
            get {
                return ((string)(this["TextBox_Intensity"]));
            }
            set {
                this["TextBox_Intensity"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("128")]
        public string TextBox_Threshold {
            get {
                return ((string)(this["TextBox_Threshold"]));
            }
            set {
                this["TextBox_Threshold"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("45")]
        public string TextBox_Angle {
            get {
                return ((string)(this["TextBox_Angle"]));
            }
            set {
                this["TextBox_Angle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public string TextBox_Halftone_Size {
            get {
                return ((string)(this["TextBox_Halftone_Size"]));
            }
            set {
                this["TextBox_Halftone_Size"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int imageLaserModeComboBox {
            get {
                return ((int)(this["imageLaserModeComboBox"]));
            }
            set {
                this["imageLaserModeComboBox"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int imageLaserHalftoneModeComboBox {
            get {
                return ((int)(this["imageLaserHalftoneModeComboBox"]));
            }
            set {
                this["imageLaserHalftoneModeComboBox"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int imageLaserDPIComboBox {
            get {
                return ((int)(this["imageLaserDPIComboBox"]));
            }
            set {
                this["imageLaserDPIComboBox"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string SmartEyeOffsetX {
            get {
                return ((string)(this["SmartEyeOffsetX"]));
            }
            set {
                this["SmartEyeOffsetX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string SmartEyeOffsetY {
            get {
                return ((string)(this["SmartEyeOffsetY"]));
            }
            set {
                this["SmartEyeOffsetY"] = value;
            }
        }
    }
}
