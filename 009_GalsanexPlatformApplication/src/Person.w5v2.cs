using System;

namespace Galsanex.Platform.Application
{
    public partial class Person
    {
        /// <summary>The short form the views call for Person.App.Get.</summary>
        public static Person Get(Guid PersonID) => App.Get(PersonID);
    }
}
