/*
 * Gives every view model a name, display name and glyph that raise change notifications through
 * the WAF DataModel base, and only when the assigned value differs from the stored one.
 */
using System;
using System.Linq.Expressions;
using System.Waf.Applications;

namespace Quest.Tuning.Common.Applications.DataModels
{
    /// <summary>
    /// Base view model class for all our ViewModels
    /// </summary>
    public abstract class BaseUIDataModel : DataModel
    {
        private string FName;
        private string FDisplayName;
        private Object FGlyph;

        protected BaseUIDataModel()
            : base()
        {
            // The fields start as null, so assigning empty strings here goes through the setters
            // and raises Name and DisplayName change events; Glyph is already null, so its
            // assignment raises nothing.
            Name = String.Empty;
            DisplayName = String.Empty;
            Glyph = null;
        }

        public string Name
        {
            get { return FName; }

            set 
            {
                if (FName != value)
                {
                    FName = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public virtual string DisplayName
        {
            get { return FDisplayName; }

            set 
            {
                if (FDisplayName != value) 
                {
                    FDisplayName = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => DisplayName);
                }
            }
        }

        public virtual Object Glyph
        {
            get { return FGlyph; }

            protected set
            {
                if (FGlyph != value)
                {
                    FGlyph = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => Glyph);
                }
            }
        }
    }


}
