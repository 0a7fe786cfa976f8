using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// What a view does when something happens on it: the app methods it calls, by name, each
    /// preparing the parameters that method is called with.
    /// </summary>
    public class ViewPresenter
    {
        public Dictionary<string, Func<ParameterDictionary, ParameterDictionary>> AppMethods { get; } = new Dictionary<string, Func<ParameterDictionary, ParameterDictionary>>();

        public static ViewPresenter Create(Action<ViewPresenter> build)
        {
            var presenter = new ViewPresenter();
            build(presenter);
            return presenter;
        }

        public ViewPresenter CallAppMethod(string name, Func<ParameterDictionary, ParameterDictionary> prepare)
        {
            AppMethods[name] = prepare;
            return this;
        }
    }
}
