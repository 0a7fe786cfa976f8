/* Galsanex.Framework.jQuery client, main: launches the views a page names
   (<div class="tw-view" viewname=… state=… parameters=…>, as GalsanexFrameworkPage.ashx writes it),
   runs a view's states, actions and view links (StateConfiguration, ActionConfiguration,
   ViewLinkConfiguration) and opens what they launch in a window or in the tabs that listen for
   launch signals. A page's view whose data says LoggedIn sends the visitor on to ?redirect= (or the
   div's redirect attribute), as the login form asks. */
$tw.findState = function (view, command) {
    var first = null, found = null;
    $.each(view.States || {}, function (k, s) {
        first = first || s;
        if (!found && command && String(s.Command).toUpperCase() === String(command).toUpperCase()) found = s;
    });
    return found || first || {};
};

$tw.findLayout = function (view, command) {
    var found = null;
    $.each(view.Layouts || {}, function (k, l) {
        if (!found && String(l.LayoutCommand || k).toUpperCase() === String(command).toUpperCase()) found = l;
    });
    return found;
};

$tw.findActionable = function (view, name) {
    if (view.Actions && view.Actions[name]) return view.Actions[name];
    if (view.States && view.States[name]) return view.States[name];
    return $.grep(view.ViewLinks || [], function (l) { return l.PropertyName === name; })[0] || null;
};

/* The layout's paging item (PagingConfiguration, "paging", in either toolbar) where it pages. */
$tw.pagingOf = function (layout) {
    return $.grep((layout.TopToolbar || []).concat(layout.BottomToolbar || []), function (t) { return t.Type === 'paging' && t.UsePaging; })[0];
};

/* Only the plain values of a record go on as another view's parameters. */
$tw.scalars = function (o) {
    var r = {};
    $.each(o || {}, function (k, v) { if (v === null || typeof v !== 'object') r[k] = v; });
    return r;
};

$tw.launch = function (el, viewName, stateCommand, params, opts) {
    opts = opts || {};
    var inst = { el: $(el), viewName: viewName, params: params || {}, opener: opts.opener, row: opts.row, window: opts.window,
        page: opts.page, redirect: opts.redirect, label: opts.label, modifiers: { Start: 0, Limit: 25 }, record: {} };
    inst.el.html('<div class="tw-loading">Loading&hellip;</div>');
    return $tw.getView(viewName).then(function (view) {
        inst.view = view;
        inst.state = $tw.findState(view, stateCommand);
        /* A view link's own LayoutCommand shows its state's answer in that layout. */
        inst.layout = $tw.findLayout(view, opts.layout || inst.state.LayoutCommand) || {};
        if (inst.state.IncludeQueryString) inst.params = $.extend($tw.query(), inst.params);
        /* The layout's InitialSort ({ PropertyName, Direction: "descending" }) goes as the modifiers' Sort, a direction by
           property, as the handler reads it (School Days newest first). */
        var sort = inst.layout.InitialSort;
        if (sort && sort.PropertyName) (inst.modifiers.Sort = {})[sort.PropertyName] = sort.Direction;
        /* The layout's paging item gives the page size, its InitialPageSize where set (Leads from the Records Per Page setting). */
        var paging = $tw.pagingOf(inst.layout);
        if (paging && paging.InitialPageSize) inst.modifiers.Limit = paging.InitialPageSize;
        /* A toolbar pick list's or date's value (the one given, else its InitialValue) goes with the first request as renderToolbar
           keeps it for the next ones: Lead Statuses' "By Active Status" lists the active ones from the first page, Pledge Payments Due
           the month from today. */
        $.each((inst.layout.TopToolbar || []).concat(inst.layout.BottomToolbar || []), function (i, t) {
            var v = inst.params[t.PropertyName] || t.InitialValue;
            if ((t.Type !== 'picklist' && t.Type !== 'datepicker') || !t.PropertyName || !v) return;
            inst.params[t.PropertyName] = t.Type === 'datepicker' ? $tw.dateText(v) + 'T00:00:00' : v;
            if (t.Type === 'picklist' && !t.DontUseColumnFilters) inst.modifiers.ColumnFilters = (inst.modifiers.ColumnFilters || []).concat([{ PropertyName: t.PropertyName, Type: ((view.DataFields || {})[t.PropertyName] || { Type: t.PrimitiveType }).Type, Value: v }]);
        });
        return $tw.reload(inst);
    }, function (r) {
        inst.el.empty().append($('<div class="tw-message tw-error"></div>').html(($tw.messagesOf(r)[0]) || ('The view ' + viewName + ' could not be loaded.')));
    });
};

$tw.reload = function (inst) {
    /* A dirty form whose layout names FireActionWhenDirtyAndRefresh (Attendance's SaveAttendance) runs that action before it is loaded
       again (a search, a reload after a data change), and is loaded once it is no longer dirty, as $tw.page does (a save that failed
       keeps the form, its marks and its message). */
    var fire = inst.dirty && inst.layout.FireActionWhenDirtyAndRefresh;
    if (fire) return $.when($tw.invoke(inst, fire)).then(function () { return inst.dirty ? inst : $tw.reload(inst); });
    /* A list that its layout's paging item pages (Attendance's marks) is asked a page as a grid is. */
    var items = JSON.stringify(inst.layout.Items || []), hasGrid = items.indexOf('"Type":"grid"') >= 0 || (items.indexOf('"Type":"list"') >= 0 && !!$tw.pagingOf(inst.layout));
    /* A calendar's state is asked for the shown month, as its POPULATE is. */
    var mods = hasGrid ? inst.modifiers : items.indexOf('"ContainerType":"calendar"') >= 0 ? $tw.monthModifiers(inst) : null;
    /* A view link's own layout is named in the action: the answer is written with its DataFields. */
    var own = inst.layout.LayoutCommand !== inst.state.LayoutCommand ? inst.layout.LayoutCommand : undefined;
    /* A state that UseExplainForData asks in ExplainMode: its answer is the steps its method's calculations recorded (Explain Calculations). */
    return $tw.runAction(inst.viewName, inst.state.Command, inst.params, mods, null, own, inst.state.UseExplainForData).then(function (r) {
        var msgs = $tw.messagesOf(r);
        /* Rows that hold no value are no rows: a state's answer that none of its layout's fields holds (ProfileErrors'
           SaveResult when a person's payment methods have no error). A view drawn in another's form draws nothing for it. */
        inst.data = $.grep(r.List || [], function (x) { return !$.isEmptyObject(x); });
        if (r.List && r.List.length && !inst.data.length && inst.opener && !inst.window && !inst.el.parent().addBack().is('.tw-tab-pane')) { inst.el.empty(); return inst; }
        inst.total = r.Total || inst.data.length;
        /* A state that answers no record draws its form from the parameters it was launched with (Merge People's STEPONE, its two people). */
        inst.record = inst.data[0] || $tw.scalars(inst.params);
        inst.selected = null;
        $tw.render(inst);
        if (msgs.length) $tw.showMessages(inst, msgs);
        /* A state that answers only a message (Daily Attendance's Go on a day that is no School Day) shows it. */
        else if (r.Validations && r.Validations.Message) $tw.showMessages(inst, [r.Validations.Message], true);
        if (inst.page && inst.record.LoggedIn === true) {
            var to = (/[?&]redirect=([^&]*)/.exec(window.location.search) || [])[1];
            to = to ? decodeURIComponent(to) : inst.redirect;
            if (to && to.charAt(0) === '/' && to.charAt(1) !== '/') window.location = to;
        }
        return inst;
    });
};

$tw.showMessages = function (inst, msgs, info) {
    var box = inst.validations && inst.validations.length ? inst.validations : inst.el;
    box.empty();
    $.each(msgs, function (i, m) { box.append($('<div class="tw-message"></div>').addClass(info ? 'tw-info' : 'tw-error').html(m)); });
};

/* A record's values as they go back: "new Date(ms)", as the serializer writes dates, as a date; not the record it was opened from (__view). */
$tw.unserialize = function (o) {
    var values = {};
    $.each(o || {}, function (k, v) {
        if (k === '__view') return;
        var m = /^new Date\((-?\d+)\)$/.exec(v);
        values[k] = m ? new Date(+m[1]).toISOString().substring(0, 19) : v;
    });
    return values;
};

/* The values of a form: the record it was given, with what the person typed over it (a field shown
   wins over one of the same name in a collapsed part). The one row of a list of the view's rows, the form's own record, starts from
   its form's values (Write Reports' narrative: its bottom row of Save buttons saves the narrative typed above it). */
$tw.gather = function (inst) {
    var values = inst.parent && inst.record === inst.parent.record && inst.parent.data.length === 1 ? $tw.gather(inst.parent) : $tw.unserialize(inst.record), seen = {};
    inst.el.find('[data-prop]').each(function () {
        var f = $(this);
        if (f.closest('.tw-view-root')[0] !== inst.el[0]) return;
        var name = f.attr('data-prop');
        if (!name || (seen[name] && !f.is(':visible'))) return;
        seen[name] = true;
        if (f.is(':file')) return;
        if (f.is(':radio')) { if (f.is(':checked')) values[name] = f.val(); }
        else if (f.is(':checkbox')) values[name] = f.is(':checked');
        /* A date-time drawn as its date keeps the time of day it holds (Check Out Now's pre-filled time). */
        else if (f.attr('type') === 'date') values[name] = f.val() ? f.val() + (/T\d\d:\d\d:\d\d$/.exec(values[name]) || ['T00:00:00'])[0] : null;
        /* A time kept as a number (integer DataField) goes as hhmm, 09:30 as 930. */
        else if (f.attr('type') === 'time' && ((inst.view && inst.view.DataFields || {})[name] || {}).Type === 'integer') values[name] = f.val() ? +f.val().replace(':', '') : null;
        /* A pick list left on its empty choice is no value, as an empty date is (Overtime Rate Per Type left empty), but one of a
           text field (string DataField) that the record holds a text in goes as "" (Name Prefix, a column that takes no null). */
        else values[name] = f.is('select') && f.val() === '' ? (((inst.view && inst.view.DataFields || {})[name] || {}).Type === 'string' && inst.record[name] != null ? '' : null) : f.val();
    });
    /* A subview with a PropertyName (a form inside the form) goes on as that property, with its own values
       (a shown one wins over a hidden one of the same name, as fields do); one that lists its rows (a list,
       a grid) goes on as the list of its rows, each with its own values (a grid's rows with their tick as
       IncludeBulkCheckAsPropertyName). */
    var subs = {};
    inst.el.find('[data-subview]').each(function () {
        var s = $(this), sub = s.data('tw-inst'), name = s.attr('data-subview');
        if (!sub || s.parent().closest('.tw-view-root')[0] !== inst.el[0] || (subs[name] && !s.is(':visible'))) return;
        subs[name] = true;
        var own = function () { return $(this).parent().closest('.tw-view-root')[0] === sub.el[0]; };
        var list = sub.el.find('.tw-list').filter(own), grid = sub.el.find('.tw-grid').filter(own);
        var bulk = $.grep((sub.layout && sub.layout.Items) || [], function (x) { return x.Type === 'grid'; })[0] || {};
        values[name] = list.length ? list.children('.tw-list-item').map(function () { return $tw.gather($(this).data('tw-inst')); }).get() :
            grid.length ? $.map(sub.data || [], function (row, i) {
                var v = $tw.unserialize(row), box = grid.find('tr.tw-row').eq(i).find('.tw-tick');
                if (bulk.IncludeBulkCheckAsPropertyName) v[bulk.IncludeBulkCheckAsPropertyName] = box.length ? box.is(':checked') : !!bulk.BulkActionsStartChecked;
                return v;
            }) : $tw.gather(sub);
    });
    /* A list of the record's (PropertyName) goes on as the list of its rows, each with its own values. */
    inst.el.find('.tw-list[data-list]').each(function () {
        var l = $(this);
        if (l.parent().closest('.tw-view-root')[0] === inst.el[0]) values[l.attr('data-list')] = l.children('.tw-list-item').map(function () { return $tw.gather($(this).data('tw-inst')); }).get();
    });
    return values;
};

$tw.invoke = function (inst, name, map, parameters) {
    var a = $tw.findActionable(inst.view, name);
    if (!a) return;
    var isGrid = inst.el.find('.tw-grid').filter(function () { return $(this).closest('.tw-view-root')[0] === inst.el[0]; }).length > 0;
    var row = inst.selected || (inst.ticked || []).slice(-1)[0];
    if (isGrid && !row && a.Selection && a.Selection.Required) {
        if (a.Selection.AutoSelectFirstRowIfNone && inst.data.length) row = inst.data[0];
        else { $tw.showMessages(inst, ['Please select a row first.']); return; }
    }
    /* A grid's row goes on as a form's record does: its dates as the handler reads them back. */
    var params = $.extend({}, inst.params, isGrid ? $tw.gather({ record: row || {}, el: $() }) : $tw.gather(inst));
    /* A toolbar item's Map sends each value it names also under the name it maps to (as ParameterDictionary.ApplyMap does):
       a student's Mark Admission As Left sends its MatriculationStatusIDForLeft as the MatriculationStatusID it sets. */
    $.each(map || {}, function (from, to) { if (from in params) params[to] = params[from]; });
    /* A toolbar item's own Parameters (WithParameters: a Help button's FeatureID) go with its action. */
    $.extend(params, parameters);
    /* A view link may take its view and command from the row's fields (GetViewNameFromPropertyName). */
    var viewName = params[a.GetViewNameFromPropertyName] || a.ViewName || inst.viewName, command = params[a.GetCommandFromPropertyName] || a.Command;
    /* A multi-selection is the ticked rows (else the clicked one), sent as the list the action's name names,
       each Confirmed; an action that is no file nor SendBulkTogether runs once a row, with that row's values. */
    var bulk = {}, rows = isGrid && row && a.Selection && a.Selection.Type === 'multi' ? $.map(inst.ticked && inst.ticked.length ? inst.ticked : [row], function (r) { return $tw.scalars($tw.gather({ record: r, el: $() })); }) : null;
    if (rows) params[name] = bulk[name] = $.map(rows, function (r) { return $.extend({}, r, { Confirmed: true }); });
    /* A link that CanAcceptTwoRows (Donor Profiles' Merge) sends two ticked rows as the list its name names. */
    if (isGrid && a.CanAcceptTwoRows && inst.ticked && inst.ticked.length === 2) bulk[name] = $.map(inst.ticked, function (r) { return $tw.scalars($tw.gather({ record: r, el: $() })); });
    var each = rows && a.ActionType === 'action' && !a.SendBulkTogether && !a.IsFileDownload ? rows : [{}];
    /* The values a form's layout carries between states (its DataFields: the prepared Targets) go to a state it launches whole, lists too. */
    if (!isGrid) $.each(inst.layout.DataFields || [], function (i, k) { if (k in params) bulk[k] = params[k]; });
    if (a.ActionType === 'state' || a.ActionType === 'viewlink') {
        /* A link's ParameterMapping copies a value under its mapped name (as ParameterDictionary.ApplyMap
           does), and its own Parameters go on whole, lists too. */
        var title = $tw.fill($tw.labelOf(a), params), launched = $.extend($tw.scalars(params), bulk);
        $.each(a.ParameterMapping || {}, function (from, to) { if (from in params) launched[to] = params[from]; });
        /* A view the row names takes its GetViewNameParameterMap too: the value goes under the name the row's field holds
           (ParentID under the row's MapParentIDToOnEdit, the parent's key name). */
        $.each(a.GetViewNameParameterMap || {}, function (from, to) { if (from in params && params[to]) launched[params[to]] = params[from]; });
        $.extend(launched, a.Parameters);
        /* A list's row opens it for the view that draws the row (its owner), so that view is loaded again in its own place after it
           saves (the portal's Extended care Sign Up, once a Quick Signups row's Signup saves), not drawn anew inside the row; a window
           so opened reads the row's values it is launched with as its __view. */
        var open = function () {
            if (a.Launch && a.Launch.Type === 'signal') $tw.launchSignal(viewName, command, launched, title, inst.owner || inst);
            else $tw.launchWindow(viewName, command, launched, title, inst.owner || inst, a.LayoutCommand, inst.owner && $.extend({}, launched));
        };
        /* A link with a Method (Report Viewer's Run checks the report's parameters) asks it first, by its ViewLinkCommand:
           what it finds wrong is shown in the form and nothing opens. */
        if (!a.HasMethod || !a.ViewLinkCommand) open();
        else $tw.runAction(inst.viewName, a.ViewLinkCommand, params).then(function (r) { var msgs = $tw.messagesOf(r); $tw.showMessages(inst, msgs); if (!msgs.length) open(); });
        return;
    }
    /* A Cancel (ActionLibrary.Close) closes its window as a Close with no method does, without saving. */
    if ((a.Close || a.Cancel) && !a.HasMethod) { $tw.close(inst, false); return; }
    if (a.Confirmation) {
        if (!window.confirm(a.Confirmation.Message || 'Are you sure?')) return;
        params.Confirmed = true;
    }
    if (a.IncludeQueryStringAsPropertyName) params[a.IncludeQueryStringAsPropertyName] = $tw.query();
    /* ForceToList: a property gathered as one form (a subview not drawn as rows) goes as a list of it. */
    $.each(a.ForceToList || [], function (i, k) { if (params[k] != null && !$.isArray(params[k])) params[k] = [params[k]]; });
    /* SelectAllAs: every row of the form's list, each with its own values (of a grid, its rows), goes as that list. */
    if (a.Selection && a.Selection.SelectAllAs) params[a.Selection.SelectAllAs] = isGrid ? $.map(inst.data || [], function (r) { return $tw.gather({ record: r, el: $() }); }) :
        inst.el.find('.tw-list-item').filter(function () { return $(this).parent().closest('.tw-view-root')[0] === inst.el[0]; }).map(function () { return $tw.gather($(this).data('tw-inst')); }).get();
    var files = inst.el.find('input[type=file][data-prop]').map(function () { return this.files && this.files[0] ? { name: $(this).attr('data-prop'), file: this.files[0] } : null; }).get();
    var at = inst;
    inst = inst.owner || inst;
    /* A file the server answers with (IsFileDownload) is the browser's to save. */
    if (a.IsFileDownload) {
        $tw.download(viewName, command, params, a.SendModifiers ? inst.modifiers : null).then(function (r) { $tw.showMessages(inst, $tw.messagesOf(r)); });
        return;
    }
    $tw.showMessages(inst, [$tw.escape(a.Mask || 'Please wait...')], true);
    return $tw.runAction(viewName, command, $.extend({}, params, each.shift()), a.SendModifiers ? inst.modifiers : null, files).then(function answered(r) {
        var msgs = $tw.messagesOf(r);
        if (each.length && !msgs.length) { $tw.runAction(viewName, a.Command, $.extend({}, params, each.shift()), a.SendModifiers ? inst.modifiers : null, files).then(answered); return; }
        inst.el.find('.tw-invalid').removeClass('tw-invalid');
        /* A confirmation the server asks for: its message with answer buttons; the answer goes back
           as Confirmed (a No only where ReturnAnyConfirmationResult asks for it). A Warning where nothing
           failed asks too (Skip next installment's), unless the request or its rows carried Confirmed: true,
           as one the answer repeats or given after the work is done: then it is shown as a message. */
        var warns = $.grep((r.Validations && r.Validations.ExceptionsWarningsAndFatals) || [], function (x) { return /^(2|warning)$/i.test(x.ResultWarningLevel); });
        var ask = $.grep((r.Validations && r.Validations.ExceptionsWarningsAndFatals) || [], function (x) {
            return String(x.ResultWarningLevel) === '5' || String(x.ResultWarningLevel).toLowerCase() === 'requiresconfirmation';
        })[0] || (!msgs.length && params.Confirmed !== true && !rows ? warns[0] : null);
        if (!msgs.length) msgs = $.map(warns, function (x) { return x.Message; });
        if (ask) {
            $tw.confirmWith(ask.Message, function (yes) {
                if (!yes && !ask.ReturnAnyConfirmationResult) { $tw.showMessages(inst, []); return; }
                params = $.extend({}, params, { Confirmed: yes });
                $tw.runAction(viewName, command, params, a.SendModifiers ? inst.modifiers : null, files).then(answered);
            });
            return;
        }
        if (msgs.length) {
            $.each((r.Validations && r.Validations.ExceptionsWarningsAndFatals) || [], function (i, x) {
                if (x.PropertyCode) inst.el.find('[data-prop="' + x.PropertyCode + '"]').addClass('tw-invalid');
            });
            $tw.showMessages(inst, msgs);
            return;
        }
        if (a.ResetDirty) inst.dirty = false;
        /* The same view drawn elsewhere in a layout that ListenForDataChanges, or one whose state operates on a type the
           action changes (OperatingOnTypes), is loaded again, also when the action closes its window (My Account's phone
           numbers, once their quick add row saves one; the volunteer portal's Summary and My Signups calendar, once a signup is made);
           a list's row is drawn again with its view. What a closing window was opened from is loaded once, by the close
           (a second load ending after it would wipe the message shown there). */
        if (a.CausesDataChange) $('.tw-view-root').each(function () {
            var o = $(this).data('tw-inst');
            if (o && o !== inst && !(a.Close && o === inst.opener) && !o.owner && o.layout && o.layout.ListenForDataChanges && (o.viewName === viewName ||
                $.grep((o.state && o.state.OperatingOnTypes) || [], function (t) { return $.inArray(t, a.OperatingOnTypes || []) >= 0; }).length)) $tw.reload(o);
        });
        /* The record saved: what was sent, with what the save answered over it (a key the server gave: ApplyParametersOnReturn's;
           Quick Add Person answers none, its PersonID came with its NEW form). What opened a window is loaded again with it. */
        var saved = $.extend({}, params, (r.Validations && r.Validations.Data) || (r.List && r.List[0]));
        /* A window closed on success shows its answer's message where it was opened, once that is loaded again
           (Sync with MailChimp's Confirm & Sync: how many were added to the list). */
        if (a.Close) {
            var to = inst.opener && inst.opener.el ? inst.opener : inst, m = r.Validations && r.Validations.Message;
            $.when($tw.close(inst, true, saved)).then(function () { if (m) $tw.showMessages(to, [m], true); });
            return;
        }
        if (a.OnSuccessChangeToCommand) {
            inst.state = $tw.findState(inst.view, a.OnSuccessChangeToCommand);
            inst.layout = $tw.findLayout(inst.view, inst.state.LayoutCommand) || {};
            $.each(a.ApplyParametersOnReturn || [], function (i, k) { if (k in saved) params[k] = saved[k]; });
            inst.params = $tw.scalars(params);
            /* A command of another view (OnSuccessChangeToViewName: Quick Add's Save and Continue, the student's EDIT) opens that view in its place. */
            if (a.OnSuccessChangeToViewName) { $tw.launch(inst.el, a.OnSuccessChangeToViewName, a.OnSuccessChangeToCommand, inst.params, { opener: inst.opener, window: inst.window, label: inst.label }); return; }
            /* The save's message shows in the state it changes to (New Donation's saved window: what was made of a recurring gift). */
            $tw.reload(inst).then(function () { if (r.Validations && r.Validations.Message) $tw.showMessages(inst, [r.Validations.Message], true); });
            return;
        }
        if (a.CausesDataChange || a.Refresh) {
            if (inst.window && inst.opener) $tw.refresh(inst.opener, saved);
            if (/^SAVENEW/.test(a.Command) && r.List && r.List[0]) inst.params = $tw.scalars(r.List[0]);
            $tw.reload(inst).then(function () {
                if (r.Validations && r.Validations.Message) $tw.showMessages(inst, [r.Validations.Message], true);
            });
        } else {
            /* The values the action answers that its ApplyParametersOnReturn names are its form's (or list row's) from now on (Toggle On/Offline's
               IsPaidOffline, which Save then stores; a Portal Setup tab's ActiveSnippet), its fields, templates and data-aware parts showing them. */
            $.each(a.ApplyParametersOnReturn || [], function (i, k) {
                if (!(k in saved)) return;
                at.record[k] = saved[k];
                at.el.find('[data-prop="' + k + '"]').filter(function () { return $(this).closest('.tw-view-root')[0] === at.el[0]; })
                    .each(function () { if ($(this).is(':checkbox')) $(this).prop('checked', saved[k] === true); else $(this).val(saved[k] == null ? '' : String(saved[k])); });
            });
            if ((a.ApplyParametersOnReturn || []).length) { $.each(at.templates || [], function (i, refill) { refill(); }); $tw.react(at, null); }
            /* The subviews the action names (RefreshSubViewPropertyNames: Billing Summary's Refresh, Run Payments' Get Payments for Date) are launched again. */
            $.each(a.RefreshSubViewPropertyNames || [], function (i, n) {
                inst.el.find('[data-subview="' + n + '"]').filter(function () { return $(this).parent().closest('.tw-view-root')[0] === inst.el[0]; })
                    .each(function () { $tw.renderSubview(inst, $(this).data('tw-item'), $(this), $tw.gather(inst)); });
            });
            $tw.showMessages(inst, r.Validations && r.Validations.Message ? [r.Validations.Message] : [], true);
        }
    });
};

/* A window over the page (a view launched with Launch.Type window); its title is HTML, as a panel's is, put into the built window. */
$tw.openWindow = function (title) {
    var w = $tw.tpl('container', 'modal', {}).appendTo(document.body);
    w.find('.tw-modal-title').html(title || '');
    return {
        body: w.find('.tw-modal-body'),
        title: function (t) { if (t) w.find('.tw-modal-title').html(t); },
        close: function () { w.remove(); },
        closer: w.find('.tw-modal-close')
    };
};

/* A confirmation the server asks for: its message in a window with Yes and No; answer(true/false). */
$tw.confirmWith = function (message, answer) {
    var w = $tw.openWindow('Please confirm');
    w.body.append($('<div class="tw-message tw-info"></div>').html(message || 'Are you sure?'));
    $.each([['Yes', true], ['No', false]], function (i, b) {
        w.body.append($tw.tpl('field', 'button', { Text: b[0], Name: b[0] }).on('click', function () { w.close(); answer(b[1]); }));
    });
    w.closer.on('click', function () { w.close(); answer(false); });
    return w;
};

$tw.launchWindow = function (viewName, command, params, title, opener, layout, row) {
    var w = $tw.openWindow(title);
    var p = $tw.launch(w.body, viewName, command, params, { opener: opener, window: w, layout: layout, row: row });
    w.closer.on('click', function () { w.close(); });
    return p;
};

$tw.launchSignal = function (viewName, command, params, title, opener) {
    if (!$tw.signalTarget || !$.contains(document, $tw.signalTarget.el[0])) return $tw.launchWindow(viewName, command, params, title, opener);
    return $tw.launch($tw.signalTarget.add(title, true), viewName, command, params, { opener: opener });
};

$tw.close = function (inst, refreshOpener, saved) {
    /* An opener that holds the view (the admin view whose tab the menu opened it in) is not loaded again: that would draw it
       anew without its other tabs (Quick Add Student's Save and Back closed Report Viewer's tab too). */
    var holds = inst.opener && inst.opener.el && $.contains(inst.opener.el[0], inst.el[0]);
    if (inst.window) inst.window.close();
    /* A view opened in a tab closes that tab, as the tab's x does. */
    else if (inst.el.is('.tw-tab-pane')) inst.el.parent().siblings('.tw-tab-heads').children().eq(inst.el.index()).find('.tw-tab-close').click();
    if (refreshOpener && inst.opener && !holds) return $tw.refresh(inst.opener, saved);
};

/* What opened a window is loaded again after it saves (a pick list's finder asks its list again and chooses the saved record). */
$tw.refresh = function (opener, saved) {
    return opener.refresh ? opener.refresh(saved) : $tw.reload(opener);
};

/* Enter in a field runs the view's ENTER button, and never submits the page's form. */
$(document).on('keydown', '.tw-view-root input', function (e) {
    if (e.which !== 13) return;
    e.preventDefault();
    var inst = $(this).closest('.tw-view-root').data('tw-inst');
    if (inst && inst.enter) $tw.invoke(inst, inst.enter);
});

$(function () {
    $('div.tw-view').each(function () {
        var d = $(this), params = {};
        try { params = JSON.parse(d.attr('parameters') || '{}'); } catch (e) { }
        $tw.launch(d, d.attr('viewname'), d.attr('state'), params, { page: true, redirect: d.attr('redirect') });
    });
});
