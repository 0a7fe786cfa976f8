/* Galsanex.Framework.jQuery client, renderManager: draws a view's layout (LayoutConfiguration) with
   its data into the page: the panel with its toolbars and validation box, then each layout item by
   its Type (container, field, view, grid, list, menutree, tree, viewport) from the templates in
   $tw.fieldTypes / $tw.containerTypes. A field named in a layout gets its value from the view's data
   and its kind from the view's DataFields when the layout says "auto". */
$tw.tpl = function (kind, name, ctx) {
    var t = (kind === 'field' ? $tw.fieldTypes : $tw.containerTypes)[name];
    return $($.trim($tw.fill(t ? t.tpl.replace(/<!--[\s\S]*?-->/g, '') : '<div></div>', ctx)));
};

$tw.render = function (inst) {
    var layout = inst.layout || {}, o = inst.opener || {};
    /* {{#with __view}} reads the record of the view this one was opened from (Add Mail Merge to User <b>{{#with __view}}{{UserName}}{{/with}}</b>);
       a window opened from a list's row reads that row, as it was launched with (Daily Attendance's program row: "Attendance for Prog att19 on 12/16/2026").
       Else one that draws rows (a grid, a list) has no record of its own and gives what it was opened with, the record of the form that holds it
       (the "+" of Edit Custom Form's fields grid: Add a New Field to Custom Form: "Inquiry form X"), from its toolbar as from a grid row's button or
       double-click, which open the same windows as its toolbar (that grid's Edit: Editing Field: Inquiry form X). It never goes back with the record ($tw.unserialize). */
    if (o.el) inst.record.__view = inst.row || (o.el.find('.tw-grid, .tw-list:not([data-list])').filter(function () { return $(this).closest('.tw-view-root')[0] === o.el[0]; }).length ? o.params : o.record);
    var title = $.trim(inst.label) ? inst.label : $tw.fill($tw.labelOf(layout, null, true), inst.record);
    /* The title, HTML, goes into the built panel, so a stray tag in it (Add a New Field to Custom Form's '..."</div>') can't close the panel. */
    var panel = $tw.tpl('container', 'view', {});
    panel.addClass(layout.CssClass || '');
    var head = panel.find('.tw-panel-title').html(title);
    if (!$.trim(title)) head.remove();
    else if (inst.window) inst.window.title(title);
    inst.el.empty().append(panel).addClass('tw-view-root').data('tw-inst', inst);
    inst.enter = null;
    inst.dirty = false;
    inst.body = panel.find('.tw-panel-body');
    inst.validations = panel.find('.tw-validations');
    inst.aware = [];
    inst.templates = [];
    inst.reacted = {};
    inst.asked = {};
    $tw.renderToolbar(inst, layout.TopToolbar, panel.find('.tw-toolbar-top'));
    $tw.renderToolbar(inst, layout.BottomToolbar, panel.find('.tw-toolbar-bottom'));
    $tw.renderItems(inst, layout.Items || [], inst.body);
    inst.el.off('change.twreact').on('change.twreact', '[data-prop]', function (e, from) {
        if ($(this).closest('.tw-view-root')[0] === inst.el[0]) $tw.react(inst, $(this).attr('data-prop'), from);
    });
    /* A link in a template that names an action (data-action-property-name) runs it, its data-parameters
       going with the record (an open pledge's Make Payment), or with its list row's (a gradebook header's EditEntry). */
    inst.el.off('click.twlink').on('click.twlink', '[data-action-property-name]', function () {
        if ($(this).closest('.tw-view-root:not(.tw-list-item)')[0] !== inst.el[0]) return;
        var p = JSON.parse($(this).attr('data-parameters') || '{}'), at = $(this).closest('.tw-view-root').data('tw-inst') || inst;
        $tw.invoke($.extend({}, at, { params: $.extend({}, at.params, p), selected: $.extend({}, at.record, p) }), $(this).attr('data-action-property-name'));
    });
    if (inst.state.AppendResultAsComponents) $tw.renderComponents(inst, inst.body);
    if (layout.FocusPropertyName) inst.body.find('[data-prop="' + layout.FocusPropertyName + '"]').first().focus();
};

$tw.renderToolbar = function (inst, items, bar) {
    $.each(items || [], function (i, t) {
        if (t.Type === 'button' && t.PropertyName) {
            /* A Show or Hide rule, and a Disable or Enable one, read the view's record (a grid's first row: a contract's line items each
               carry its lock) and follow the form's fields, as a data-aware part does (a credit memo offers no Create Credit Memo).
               Its Map goes with its action (a lead's Download Official Copy of First Contract: FirstMultiPartFormInstanceID), and so do its
               Parameters (a Help button's FeatureID). */
            var b = $tw.actionButton(inst, t.PropertyName, t.Label, t.Map, t.Parameters);
            if (b && t.DataAwareness && t.DataAwareness.PropertyName) inst.aware.push({ item: t, el: b });
            if (b) bar.append(b.toggle($tw.isShown(inst, t)));
            if (b && !$tw.isEnabled(inst, t)) $tw.enable(b, false);
        } else if (t.Type === 'groupedactions') {
            /* The group's label is its caption, no choice: shown while nothing is chosen, not in the list (last, so an
               action of the same name, Courses' New > New, is the one chosen by that name). */
            var sel = $('<select class="tw-grouped-actions"></select>');
            $.each(t.GroupedActionPropertyNames || [], function (j, name) {
                var a = $tw.findActionable(inst.view, name);
                if (a) sel.append($('<option></option>').attr('value', name).text($tw.labelOf(a) || name));
            });
            sel.append($('<option value="" disabled hidden></option>').text(t.Label ? t.Label.Text : '')).val('');
            if (sel.children().length > 1) bar.append(sel.on('change', function () {
                var name = sel.val(); sel.val('');
                if (name) $tw.invoke(inst, name);
            }));
        } else if ((t.Type === 'datepicker' || t.Type === 'picklist') && t.PropertyName) {
            /* A field in the toolbar: its value goes with the view's parameters, so Go (a Refresh) runs the state with it
               (a pick list not yet filled keeps the one the view was given, as a subview's Map gives its ParentID).
               A pick list filters as it is chosen or cleared: its value (unless DontUseColumnFilters) is also the grid's
               column filter of its field's type in the view's DataFields, else of its PrimitiveType (Thank Yous' "By Completion
               Status" is declared a string, its Complete a boolean), and the view's state runs again from the first page (unless
               DoNotRefreshOnPicklistChange), the list showing the choice, never a row's value of the same name (a Families row's
               HasInvoices is no filter the person chose). */
            var chosen = inst.chosen = inst.chosen || {};
            var f = $tw.renderField($.extend({}, inst, { record: $.extend({}, t.Type === 'picklist' ? {} : inst.record, chosen) }), $.extend({ FieldType: t.Type, Items: t.PickListItems }, t, { InitialValue: inst.params[t.PropertyName] || t.InitialValue }));
            var keep = function (e) {
                var v = f.find('[data-prop]').val();
                if (v) inst.params[t.PropertyName] = t.Type === 'datepicker' ? v + 'T00:00:00' : v;
                else if (e) delete inst.params[t.PropertyName];
                if (t.Type !== 'picklist') return;
                if (!t.DontUseColumnFilters && (v || e)) inst.modifiers.ColumnFilters = $.grep(inst.modifiers.ColumnFilters || [], function (c) { return c.PropertyName !== t.PropertyName; })
                    .concat(v ? [{ PropertyName: t.PropertyName, Type: ((inst.view.DataFields || {})[t.PropertyName] || { Type: t.PrimitiveType }).Type, Value: v }] : []);
                if (e && !t.DoNotRefreshOnPicklistChange) { chosen[t.PropertyName] = v || ''; inst.modifiers.Start = 0; $tw.reload(inst); }
            };
            bar.append(f.on('change', keep));
            keep();
        } else if (t.Type === 'search') {
            /* A search box: its term (Enter, or leaving the box) goes as the modifiers' Search under ALL (the handler searches
               the view's searchable fields with it) and the view's state runs again from the first page. */
            bar.append($('<input type="text" class="tw-input tw-search" placeholder="Search..." />').val((inst.modifiers.Search || {}).ALL || '').on('change keydown', function (e) {
                if (e.type === 'keydown' && e.which !== 13) return;
                inst.modifiers.Search = this.value ? { ALL: this.value } : null; inst.modifiers.Start = 0; $tw.reload(inst);
            }));
        }
    });
    if (!bar.children().length) bar.remove();
};

$tw.actionButton = function (inst, name, label, map, parameters) {
    var a = $tw.findActionable(inst.view, name);
    if (!a) return null;
    var l = label && (label.Text || label.HtmlOverride) ? label : a.Label || {};
    /* An icon-only label (an icon and no text) is drawn as its icon, its QuickTip as the button's title. */
    var b = $tw.tpl('field', 'button', { Text: $tw.fill(l.HtmlOverride || l.Text || (l.IconClass ? '' : $tw.escape(l.QuickTip || name)), inst.record), IconClass: l.IconClass || '', Name: name });
    if (l.QuickTip) b.attr('title', l.QuickTip);
    /* A Dirty label (ActionLibrary.Close's "Cancel") is shown once a field of the form changes (unless its layout IgnoreDirty,
       or IgnoreDirtyOn names the field), until the form is drawn again (a save that ResetDirty reloads it). */
    var d = a.Dirty && a.Dirty.Label;
    if (d && inst.body && !inst.layout.IgnoreDirty) inst.body.on('change', '[data-prop]', function () {
        if ($(this).closest('.tw-view-root')[0] === inst.el[0] && $.inArray($(this).attr('data-prop'), inst.layout.IgnoreDirtyOn || []) < 0)
            b.html($tw.tpl('field', 'button', { Text: d.Text || '', IconClass: d.IconClass || '', Name: name }).html());
    });
    /* A label that holds a <button> (the portal's "Fill Out Contract") is drawn inside this button (Chromium's innerHTML keeps it
       there) or beside it in b (the HTML parser closes this one first): a click on it runs the action and, a plain button, it
       never submits the page's form. */
    b.find('button').addBack().attr('type', 'button');
    return b.on('click', function () { $tw.invoke(inst, name, map, parameters); });
};

/* Data-aware items (DataAwareness show/hide) are shown only while the form's value matches one of
   the Values ("a||b"; a value not given or empty matches null); they are drawn hidden and shown
   again as the fields change. */
$tw.isShown = function (inst, item, values) {
    var da = item.DataAwareness;
    if (!da || !da.PropertyName || (da.Type !== 'show' && da.Type !== 'hide')) return true;
    var v = (values || inst.record)[da.PropertyName];
    /* A list row that lacks the property takes it from its form: the form's record, else the view's parameters
       (Quick Assessment's rows show the grade field of the course's AssessmentEntryType). */
    if (v === undefined && inst.owner) v = $.extend({}, inst.owner.params, inst.owner.record)[da.PropertyName];
    v = $.inArray(String(v == null || v === '' ? null : v).toLowerCase(), String(da.Value == null ? null : da.Value).toLowerCase().split('||')) >= 0;
    return (da.Type === 'hide') ? !v : v;
};

/* Data-aware parts with a Disable rule (DisableAndChangeTitle too) are drawn disabled, their inputs and buttons, while
   the form's value matches one of the Values (as isShown reads them), and those with an Enable rule only while it
   matches; they follow the fields as shown ones do. A view drawn in a part is a form of its own and keeps its own;
   enabled again, a part enables only what its rule disabled. */
$tw.disableRules = { disable: true, disableandchangetitle: true, enable: false };
$tw.isEnabled = function (inst, item, values) {
    var da = item.DataAwareness;
    if (!da || !$tw.disableRules.hasOwnProperty(da.Type)) return true;
    return $tw.isShown(inst, $.extend({}, item, { DataAwareness: $.extend({}, da, { Type: $tw.disableRules[da.Type] ? 'hide' : 'show' }) }), values);
};
$tw.enable = function (el, on) {
    var f = el.find(':input').addBack(':input').not(el.find('.tw-subview :input'));
    if (on) f.filter('.tw-aware-off').removeClass('tw-aware-off').prop('disabled', false);
    else f.filter(':enabled').addClass('tw-aware-off').prop('disabled', true);
};

/* A state with AppendResultAsComponents gives the form's fields as its rows (a report's parameters):
   each row's Key, Title, Type, choices (PickListItems, or the pick list PickListType names), Value and
   DataAwareness, which follows the other rows' values. */
$tw.renderComponents = function (inst, into) {
    var values = {}, items = $.map(inst.data || [], function (p) {
        var kind = p.Type === 'string_radio' ? 'radiogroup' : p.PickListType || (p.PickListItems && p.PickListItems.length) ? 'picklist' :
            /bool/i.test(p.Type) ? 'checkbox' : /date/i.test(p.Type) ? 'datepicker' : /int|decimal/i.test(p.Type) ? 'numberfield' : 'textbox';
        values[p.Key] = kind === 'datepicker' && p.Value ? $tw.formatDate(p.Value, 'Y-m-d') : p.Value;
        return { Type: 'field', FieldType: kind, PropertyName: p.Key, Label: { Text: p.Title }, Items: p.PickListItems, PicklistName: p.PickListType, DynamicPropertyName: p.DynamicPickListPropertyName, DataAwareness: p.DataAwareness };
    });
    /* The form's record is its rows' values (not its first row, whose own Key, Title, Type... would go back as values). */
    inst.record = values;
    $tw.renderItems($.extend({}, inst, { record: values, view: $.extend({}, inst.view, { DataFields: {} }) }), items, into);
};

$tw.renderItems = function (inst, items, into) {
    $.each(items, function (i, item) {
        var el = $tw.renderItem(inst, item);
        if (!el) return;
        into.append(el.addClass(item.CssClass || ''));
        if (item.DataAwareness && item.DataAwareness.PropertyName) {
            if (inst.aware) inst.aware.push({ item: item, el: el });
            if (!$tw.isShown(inst, item)) el.hide();
            if (!$tw.isEnabled(inst, item)) $tw.enable(el, false);
        }
    });
};

/* A field of the form changed: the data-aware items are shown or hidden, enabled or disabled, by the form's values, a
   data-aware subview whose property changed is launched again with them, and the layout's reactions
   that watch the field run their method (reaction=, with the view's parameters and the form's values, as an action is sent:
   a lead's Change Status reads the lead's key from its window's parameters) and put the values it answers into the form
   (one that is no field nor of the record is kept aside, for the data-aware items only). A field set
   from a reaction's answer (from) does not run that reaction again, and only the answer to a
   reaction's latest request is put in: an older one would set back a choice made since. */
$tw.react = function (inst, name, from) {
    /* A field of the form the person changed (a list row's too, a QuickSet's; no toolbar's, nor one a reaction's answer set) makes the form
       dirty until it is drawn again or an action that ResetDirty succeeds, unless its layout IgnoreDirty or IgnoreDirtyOn names it
       (Attendance's doEditNote, which only opens a row's note). */
    var l = inst.layout, bar = $.grep((l.TopToolbar || []).concat(l.BottomToolbar || []), function (t) { return t.PropertyName === name; });
    if (name && !from && !bar.length && !l.IgnoreDirty && $.inArray(name, l.IgnoreDirtyOn || []) < 0) (inst.owner || inst).dirty = true;
    var form = $tw.gather(inst), values = $.extend({}, form, inst.reacted);
    $.each(inst.aware || [], function (i, x) {
        var shown = $tw.isShown(inst, x.item, values);
        x.el.toggle(shown);
        if (x.item.Type === 'view' && (name && $.inArray(name, x.item.DataAwareness.PropertyName.split(/\s*,\s*/)) >= 0 || x.el.data('tw-deferred'))) {
            if (x.el.data('tw-deferred', x.item.DeferLoad && !x.item.PropertyName && !shown).data('tw-deferred')) return;
            var p = $tw.scalars($.extend({}, inst.params, form));
            $.each(x.item.Map || {}, function (from, to) { if (from in p) p[to] = p[from]; });
            $tw.launch(x.el, x.item.ViewName, x.item.StateCommand, p, { opener: inst, label: $tw.labelOf(x.item, null, true) });
        }
    });
    /* The parts a Disable or Enable rule governs: those to be enabled first, so that one disabled inside one enabled stays so. */
    var off = $.grep(inst.aware || [], function (x) { return !$tw.isEnabled(inst, x.item, values); });
    $.each(inst.aware || [], function (i, x) { if ($tw.disableRules.hasOwnProperty(x.item.DataAwareness.Type) && $.inArray(x, off) < 0) $tw.enable(x.el, true); });
    $.each(off, function (i, x) { $tw.enable(x.el, false); });
    $.each((name && inst.layout.Reactions) || [], function (i, r) {
        if (!r.Trigger || r === from || $.inArray(name, r.Trigger.PropertyNames || []) < 0) return;
        /* A local result: the values the view gives for the field's new value, set at once (each one changed reacts in turn). */
        $.each(r.LocalResult || [], function (j, lr) {
            $.each((lr.PropertyName === name && (lr.Result || {})[String(values[name]).toLowerCase()]) || {}, function (k, v) {
                if (String(inst.record[k]) !== String(v)) { inst.record[k] = v; $tw.react(inst, k); }
            });
        });
        if (!r.ReactionMethod) return;
        var asked = inst.asked[i] = (inst.asked[i] || 0) + 1;
        $tw.runReaction(inst.viewName, inst.layout.LayoutCommand, r.ReactionMethod.Name, $.extend({}, inst.params, form)).then(function (res) {
            if (inst.asked[i] !== asked) return;
            var changed = [];
            $.each((res.List || [])[0] || {}, function (k, v) {
                var fields = inst.el.find('[data-prop="' + k + '"]').filter(function () { return $(this).closest('.tw-view-root')[0] === inst.el[0]; });
                if (fields.length || k in inst.record) inst.record[k] = v; else inst.reacted[k] = v;
                fields.each(function () {
                    var f = $(this), old = f.is(':checkbox') || f.is(':radio') ? f.prop('checked') : f.val();
                    if (f.is(':checkbox')) f.prop('checked', v === true || v === 'true');
                    else if (f.is(':radio')) f.prop('checked', v != null && String(v) === f.val());
                    else if (f.attr('type') === 'date') f.val($tw.dateText(v));
                    else if (f.attr('type') === 'time') f.val($tw.timeText(v));
                    else f.val(v == null ? '' : String(v));
                    if (old !== (f.is(':checkbox') || f.is(':radio') ? f.prop('checked') : f.val())) changed.push(f[0]);
                });
            });
            $.each(inst.templates || [], function (i, refill) { refill(); });
            /* A __Parent__ refresh (a gradebook cell's row subtotal): the values the row's record holds are put in it and its templates filled again. */
            if (inst.parent && $.grep(r.TemplateRefreshes || [], function (t) { return t.indexOf('__Parent__') === 0; }).length) {
                $.each((res.List || [])[0] || {}, function (k, v) { if (k in inst.parent.record) inst.parent.record[k] = v; });
                $.each(inst.parent.templates || [], function (i, refill) { refill(); });
            }
            if (changed.length) $(changed).trigger('change', [r]);
            else $tw.react(inst, null);
        });
    });
};

$tw.renderItem = function (inst, item) {
    switch (item.Type) {
        case 'container': return $tw.renderContainer(inst, item);
        case 'field': return $tw.renderField(inst, item);
        case 'view': return $tw.renderSubview(inst, item);
        case 'grid': return $tw.renderGrid(inst, item);
        case 'list': return $tw.renderList(inst, item);
        case 'menutree': case 'tree': return $tw.renderTree(inst, item);
        case 'viewport': return $tw.renderViewport(inst, item);
        case 'iframe': return $tw.renderIFrame(inst, item);
    }
    return null;
};

$tw.renderContainer = function (inst, item) {
    var kind = item.ContainerType, title = $tw.labelOf(item);
    if (kind === 'tabs') return $tw.renderTabs(inst, item);
    if (kind === 'calendar') return $tw.renderCalendar(inst, item);
    if (kind === 'boxform') kind = 'fieldset';
    title = $tw.fill(title, $.extend({ parameters: $.extend({}, inst.params, inst.record.ViewParameters) }, inst.record));
    var el = $tw.tpl('container', $tw.containerTypes[kind] ? kind : 'container', { Title: title });
    var into = el.find('.tw-items').addBack('.tw-items').first();
    if (kind === 'menu') {
        el.find('.tw-menu-label').html(title || '&#9776;');
        el.find('.tw-menu-label').on('click', function () { into.toggle(); });
    }
    if (kind === 'fieldset' && item.Collapsed) {
        into.hide();
        el.find('legend').on('click', function () { into.toggle(); });
    }
    $tw.renderItems(inst, item.Items || [], into);
    return el;
};

/* The shown month of a calendar (this month at first) as the modifiers' StartDate and EndDate. */
$tw.monthModifiers = function (inst) {
    var now = new Date(), month = inst.month = inst.month || new Date(now.getFullYear(), now.getMonth(), 1);
    function iso(d) { return d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-01T00:00:00'; }
    return { StartDate: iso(month), EndDate: iso(new Date(month.getFullYear(), month.getMonth() + 1, 1)) };
};

/* A calendar: its calendars (the data of the state CalendarStateCommand names, asked for when the one
   launched is another) and their events of the shown month (the view's POPULATE state, given the
   calendars' ids as Calendars and the month as the modifiers' StartDate and EndDate), listed by date,
   each in its calendar's title and colour when it gives none (extended care's Signed Up, Available);
   an event with a ViewName opens that view. */
$tw.renderCalendar = function (inst, item) {
    var el = $tw.tpl('container', 'calendar', {}), days = el.find('.tw-calendar-days'), mods = $tw.monthModifiers(inst), month = inst.month;
    function go(n) { return $('<button type="button"></button>').text(n < 0 ? '<' : '>').on('click', function () { inst.month = new Date(month.getFullYear(), month.getMonth() + n, 1); $tw.render(inst); }); }
    el.find('.tw-calendar-month').append(go(-1), ' ', $('<span></span>').text(mods.StartDate.substring(0, 7)), ' ', go(1));
    var own = !item.CalendarStateCommand || String(item.CalendarStateCommand).toUpperCase() === String(inst.state.Command).toUpperCase();
    (own ? $.Deferred().resolve({ List: inst.data }).promise() : $tw.runAction(inst.viewName, item.CalendarStateCommand, inst.params)).then(function (rc) {
        var cals = rc.List || [], byId = {};
        $.each(cals, function (i, c) { byId[c.CalendarID] = c; el.find('.tw-calendar-list').append($('<li></li>').text(c.Title).css('color', c.Color || '')); });
        var ids = $.map(cals, function (c) { return c.CalendarID; });
        $tw.runAction(inst.viewName, 'POPULATE', $.extend({}, inst.params, { Calendars: ids }), mods).then(function (r) {
            var byDay = {};
            $.each(r.List || [], function (i, e) { var d = $tw.dateText(e.StartDate); (byDay[d] = byDay[d] || []).push(e); });
            $.each(Object.keys(byDay).sort(), function (i, d) {
                var ul = $('<ul></ul>');
                $.each(byDay[d], function (j, e) {
                    var cal = byId[e.CalendarID] || {}, ct = e.CalendarTitle || cal.Title;
                    var li = $('<li></li>').text((e.AllDay ? '' : $tw.timeText(e.StartDate) + ' ') + e.Title + (ct ? ' (' + ct + ')' : '')).css('color', e.Color || cal.Color || '');
                    /* Its Description below it (a Session Calendar occurrence's "Number of Partcipants: 2"). */
                    if (e.Description) li.append($('<div class="tw-calendar-description"></div>').text(e.Description));
                    /* An event with a view opens its StateCommand with its Parameters, as its Launch says (a volunteer slot's signup). */
                    if (e.ViewName) li.addClass('tw-link').on('click', function () { (e.Launch && e.Launch.Type === 'signal' ? $tw.launchSignal : $tw.launchWindow)(e.ViewName, e.StateCommand, e.Parameters || {}, e.Title, inst); });
                    ul.append(li);
                });
                days.append($('<div class="tw-calendar-day"></div>').text(d), ul);
            });
            if (!days.children().length) days.append($('<div class="tw-message"></div>').html($tw.messagesOf(r)[0] || 'No events this month.'));
        });
    });
    return el;
};

$tw.fieldKind = function (item, field) {
    var a = (field && field.Attributes) || {};
    if (item.FieldType && item.FieldType !== 'auto') return item.FieldType;
    if (a.PicklistField || a.PickList) return 'picklist';
    if (a.IsTextArea || a.IsHtmlEditor) return 'textarea';
    if (field && field.Type === 'boolean') return 'checkbox';
    if (a.ManagedDate || (field && field.Type === 'datetime')) return 'datepicker';
    if (field && (field.Type === 'integer' || field.Type === 'decimal' || field.Type === 'number')) return 'numberfield';
    return 'textbox';
};

/* "new Date(ms)" or "/Date(ms)/", as the serializer writes dates, or m/d/yyyy (a toolbar's InitialValue), to yyyy-mm-dd. */
$tw.dateText = function (v) {
    var m = /Date\((-?\d+)\)/.exec(v || '');
    if (m) { var d = new Date(+m[1]); return d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-' + ('0' + d.getDate()).slice(-2); }
    m = /^(\d{1,2})\/(\d{1,2})\/(\d{4})/.exec(v || '');
    if (m) return m[3] + '-' + ('0' + m[1]).slice(-2) + '-' + ('0' + m[2]).slice(-2);
    return v ? String(v).substring(0, 10) : '';
};

/* A time as the serializer writes it (a date, or hh:mm:ss, or an hhmm number) to hh:mm. */
$tw.timeText = function (v) {
    if (typeof v === 'number') return ('0' + Math.floor(v / 100)).slice(-2) + ':' + ('0' + v % 100).slice(-2);
    var m = /Date\((-?\d+)\)/.exec(v || '');
    if (m) { var d = new Date(+m[1]); return ('0' + d.getHours()).slice(-2) + ':' + ('0' + d.getMinutes()).slice(-2); }
    m = /(\d{1,2}):(\d{2})/.exec(v || '');
    return m ? ('0' + m[1]).slice(-2) + ':' + m[2] : '';
};

$tw.renderField = function (inst, item) {
    var name = item.PropertyName, field = inst.view.DataFields[name], a = (field && field.Attributes) || {};
    var kind = $tw.fieldKind(item, field), value = inst.record[name] == null ? item.InitialValue : inst.record[name];
    /* A [Hidden] field is drawn in no form; a toolbar's pick list of its name is the toolbar's own (Medication Check's Medication). */
    if (a.Hidden && kind !== 'template' && item.Type === 'field') return null;
    var ctx = { Name: name, Label: $tw.fill($tw.labelOf(item, field, true), inst.record), EmptyText: $tw.escape(item.EmptyText || ''),
        Value: $tw.escape(value == null ? '' : value), Required: a.IsRequired ? 'tw-required' : '' };
    /* An auto field with its own Template is read-only: its label over the template filled from the record
       (My Account's Username, with its note that only the school changes it), filled again with the values
       a reaction answers (an invoice line's Total). */
    if (item.Template && (!item.FieldType || item.FieldType === 'auto')) {
        var lf = $tw.tpl('field', 'label', $.extend(ctx, { Value: $tw.fill(item.Template, inst.record) }));
        if (inst.templates) inst.templates.push(function () { lf.find('.tw-label-value').html($tw.fill(item.Template, $.extend({}, inst.record, inst.reacted))); });
        return lf;
    }
    switch (kind) {
        case 'button': case 'simplebutton':
            if (name && item.ENTER) inst.enter = name;
            /* A button on a field (QuickSetValue): a click sets the field to that value, as a changed field would
               (My Account's "[+] Add Email Address..." shows the quick add row). */
            if (name && item.QuickSetValue != null && !$tw.findActionable(inst.view, name)) {
                var ql = item.Label || {};
                return $tw.tpl('field', 'button', { Text: ql.HtmlOverride || $tw.escape(ql.Text || ''), IconClass: ql.IconClass || '', Name: name }).on('click', function () {
                    inst.record[name] = item.QuickSetValue;
                    $tw.react(inst, name);
                });
            }
            return name ? $tw.actionButton(inst, name, item.Label, item.Map) : null;
        case 'logout':
            return $tw.tpl('field', 'logout', {}).on('click', function () { $tw.logout().then(function () { window.location.reload(); }); });
        case 'login':
            return $tw.tpl('field', 'login', {}).attr('href', '/forms/login/?redirect=' + encodeURIComponent(window.location.pathname + window.location.search));
        case 'template':
            var t = item.UseDataAsTemplate ? inst.record[item.Template] :
                inst.view.Templates && inst.view.Templates[item.Template] != null ? inst.view.Templates[item.Template] : item.Template;
            var tf = $tw.tpl('field', 'template', { Html: $tw.fill(t, $.extend({ parameters: $.extend({}, inst.params, inst.record.ViewParameters) }, inst.record)) });
            /* Filled again with the values a reaction answers (New Donation's "6 payments of $50.00"). */
            if (inst.templates) inst.templates.push(function () { tf.html($tw.fill(t, $.extend({ parameters: $.extend({}, inst.params, inst.record.ViewParameters) }, inst.record, inst.reacted))); });
            /* A QuickSet: a click sets its property to its value, as a changed field would. */
            if (item.QuickSet && item.QuickSet.PropertyName) tf.css('cursor', 'pointer').on('click', function () {
                inst.record[item.QuickSet.PropertyName] = item.QuickSet.Value;
                $tw.react(inst, item.QuickSet.PropertyName);
            });
            return tf;
        case 'label':
            return $tw.tpl('field', 'label', ctx);
        case 'checkbox':
            ctx.Checked = value === true || value === 'true' ? 'checked' : '';
            return $tw.tpl('field', 'checkbox', ctx);
        case 'datepicker': case 'datetimepicker':
            ctx.Value = $tw.dateText(value);
            return $tw.tpl('field', 'datepicker', ctx);
        case 'radiogroup':
            var rg = $tw.tpl('field', 'radiogroup', ctx), box = rg.find('.tw-radios');
            /* The choices: the layout's Items, or the record's list that GetItemsFromPropertyName names; each one's text is
               filled from the record as the labels are ("Guardian of {{PersonTitle}}."). */
            var choices = item.GetItemsFromPropertyName ? $.map(inst.record[item.GetItemsFromPropertyName] || [], function (x) {
                return { Text: x[item.GetItemsTextPropertyName || 'Text'], Value: x[item.GetItemsValuePropertyName || 'Value'] };
            }) : item.Items;
            /* One name for the group's radios, so choosing one clears the others. */
            var group = name + '-' + $.guid++;
            $.each(choices || [], function (i, x) {
                var r = $('<input type="radio" class="tw-input" />').attr({ 'data-prop': name, name: group, value: x.Value });
                if (value != null && String(value) === String(x.Value)) r.prop('checked', true);
                box.append($('<label></label>').append(r, ' ', $('<span></span>').html($tw.fill(x.Text, inst.record))));
            });
            return rg;
        case 'checkboxgroup':
            var cg = $tw.tpl('field', 'checkboxgroup', ctx), keep = cg.find('[data-prop]'), ticked = {};
            try { ticked = typeof value === 'string' ? JSON.parse(value || '{}') : value || {}; } catch (e) { }
            function tick(items) {
                $.each(items || [], function (i, x) {
                    var c = $('<input type="checkbox" />').attr('value', x.Value).prop('checked', String(x.Value) in ticked).on('change', function () {
                        var o = {};
                        cg.find('.tw-checks :checked').each(function () { o[this.value] = true; });
                        keep.val(JSON.stringify(o)).trigger('change');
                    });
                    cg.find('.tw-checks').append($('<label></label>').append(c, ' ', $('<span></span>').html($tw.fill(x.Text, inst.record))));
                });
            }
            /* The choices: the record's list that GetItemsFromPropertyName names, the pick list PicklistName names, or the group's own Items,
               each one's text filled from the record as a radio group's are. */
            if (item.GetItemsFromPropertyName) tick($.map(inst.record[item.GetItemsFromPropertyName] || [], function (x) {
                return { Text: x[item.GetItemsTextPropertyName || 'Text'], Value: x[item.GetItemsValuePropertyName || 'Value'] };
            }));
            else if (item.PicklistName) $tw.getPicklist(item.PicklistName, inst.params).then(tick);
            else tick(item.Items);
            return cg;
        case 'colorpicker':
            /* #abc is #aabbcc to the swatch; picking a colour writes its text. */
            ctx.Swatch = /^#[0-9a-f]{3}$/i.test(value) ? value.replace(/[0-9a-f]/gi, '$&$&') : /^#[0-9a-f]{6}$/i.test(value) ? value : '#999999';
            var cp = $tw.tpl('field', 'colorpicker', ctx);
            cp.find('.tw-color').on('input change', function () { cp.find('[data-prop]').val(this.value).trigger('change'); });
            return cp;
        case 'picklist': case 'select':
            return $tw.renderPicklist(inst, item, field, ctx, value);
        case 'captcha':
            var cap = $tw.tpl('field', 'captcha', ctx);
            $tw.post({ captcha: true }).then(function (r) {
                cap.find('.tw-captcha-image').attr('src', 'data:image/jpeg;base64,' + (r.ImageData || ''));
                cap.find('.tw-captcha-token').val(r.Token || '');
            });
            return cap;
        case 'timefield': case 'timepicker':
            kind = 'timefield';
            ctx.Value = $tw.timeText(value);
            break;
        case 'barchart': case 'linechart': case 'piechart':
            return $tw.renderChart(inst, item, ctx.Label);
        case 'hidden': return null;
        case 'htmleditor': kind = 'textarea'; break;
        case 'moneyfield': kind = 'numberfield'; break;
    }
    var el = $tw.tpl('field', $tw.fieldTypes[kind] ? kind : 'textbox', ctx);
    if (a.Disabled || item.Disabled) el.find('.tw-input').prop('disabled', true);
    return el;
};

/* A chart as bars: the record's DataPropertyName holds series ({Title, Data: [{DateTimeInTicks: a category's ID,
   Value}]}) drawn under each category of CategoryPropertyName ({ID, Title}), or points ({Category, Data, Color})
   drawn one bar each. A bar's length is its value against the largest. A PieChart draws its points as slices of a
   circle instead, each sized by its share of the total, beside a legend of each one's title, value and share. */
$tw.renderChart = function (inst, item, label) {
    var data = inst.record[item.DataPropertyName] || [], cats = inst.record[item.CategoryPropertyName] || [], rows = [];
    if (data.length && $.isArray(data[0].Data)) $.each($.isArray(cats) ? cats : [], function (i, c) {
        $.each(data, function (j, s) {
            var v = 0;
            $.each(s.Data, function (k, d) { if (d.DateTimeInTicks === c.ID) v = d.Value; });
            rows.push({ Group: c.Title, Title: s.Title, Value: v, Color: c.Color });
        });
    });
    else $.each(data, function (i, d) { rows.push({ Title: d.Category || d.Title, Value: d.Data != null ? d.Data : d.Value, Color: d.Color }); });
    var max = Math.max.apply(null, $.map(rows, function (r) { return +r.Value || 0; }).concat([1]));
    var el = $('<div class="tw-field tw-chart"></div>').append(label ? $('<label></label>').html(label) : null), group = null;
    if (item.FieldType === 'piechart' && rows.length) {
        var total = 0, at = 0, stops = [], legend = $('<div class="tw-chart-legend"></div>'), colors = ['#4a7ebb', '#c0504d', '#9bbb59', '#8064a2', '#4bacc6', '#f79646'];
        $.each(rows, function (i, r) { total += +r.Value || 0; });
        $.each(rows, function (i, r) {
            var c = r.Color || colors[i % colors.length], share = total ? (+r.Value || 0) / total : 0;
            stops.push(c + ' ' + Math.round(at * 360) + 'deg ' + Math.round((at += share) * 360) + 'deg');
            legend.append($('<div class="tw-chart-row"></div>').append($('<span class="tw-chart-swatch"></span>').css({ display: 'inline-block', width: '1em', height: '1em', background: c, marginRight: '4px' }),
                $('<span class="tw-chart-label"></span>').text(r.Title + ' '), $('<span class="tw-chart-value"></span>').text(r.Value + ' (' + Math.round(100 * share) + '%)')));
        });
        return el.append($('<div class="tw-chart-pie"></div>').css({ width: '160px', height: '160px', borderRadius: '50%', margin: '4px 0' }).css('background', 'conic-gradient(' + stops.join(', ') + ')'), legend);
    }
    $.each(rows, function (i, r) {
        if (r.Group != null && r.Group !== group) el.append($('<div class="tw-chart-group"></div>').css('font-weight', 'bold').text(group = r.Group));
        el.append($('<div class="tw-chart-row"></div>').css({ display: 'flex', alignItems: 'center', margin: '2px 0' }).append(
            $('<span class="tw-chart-label"></span>').css({ width: '12em' }).text(r.Title),
            $('<span class="tw-chart-bar"></span>').css({ display: 'inline-block', height: '1em', width: Math.round(300 * (+r.Value || 0) / max) + 'px', background: r.Color || '#4a7ebb', marginRight: '4px' }),
            $('<span class="tw-chart-value"></span>').text(r.Value)));
    });
    if (!rows.length) el.append($('<div class="tw-chart-empty"></div>').text(item.EmptyText || 'No data'));
    return el;
};

$tw.renderPicklist = function (inst, item, field, ctx, value) {
    var a = (field && field.Attributes) || {}, p = item.Type === 'picklist' ? item : a.PicklistField || a.PickList || item;
    var el = $tw.tpl('field', 'picklist', ctx), sel = el.find('select');
    var conf = (inst.view.Picklists || {})[p.PicklistName] || p;
    function fill(items) {
        /* A list asked again (a dynamic one whose field changed, itself too: New Donation's Campaign) keeps the choice made since;
           a value set while the list lacked it (a reaction answering first: New Donation's new donor's profile) is the record's,
           chosen now and reacted on. */
        var lost = sel.children().length && sel.val() == null, first = !sel.children().length, rec = inst.record || {};
        var v = lost ? (inst.record || {})[sel.attr('data-prop')] : sel.children().length ? sel.val() : value;
        sel.empty().append('<option value=""></option>');
        /* An option's text given as HTML (a coloured status) is shown as the text it holds; one with no Value ("All") is the empty
           choice, shown for it (after a toolbar's All reloads the grid) rather than the blank one before it. */
        $.each(items || [], function (i, x) { sel.append($('<option></option>').attr('value', x.Value == null ? '' : x.Value).text(/</.test(x.Text) ? $('<div></div>').html(x.Text).text() : x.Text)); });
        if (v === '') sel.children('option[value=""]').last().prop('selected', true);
        else if (v != null) sel.val(String(v));
        /* Filled first, it holds the value its record has even where the list leaves it out (a payment plan's own policy, left out of
           those its family may still take for a new plan), named by the record's title of it (PaymentPlanPolicyTitle). */
        if (first && v != null && sel.val() == null && String(v) === String(rec[sel.attr('data-prop')]))
            sel.append($('<option></option>').attr('value', v).text(rec[sel.attr('data-prop').replace(/ID$/, 'Title')] || v)).val(String(v));
        if (lost && sel.val()) sel.trigger('change');
    }
    /* A dynamic pick list (DynamicPropertyName, one or more names: "TermID,SuperTermID") is asked again with the
       form's values when one of those fields changes (a report's Student list reads its TermID and ProgramID). */
    var dyn = p.DynamicPropertyName, ev = 'change.twdyn' + (item.PropertyName || '');
    /* One that answers nothing unasked (it lists only what a Search term finds) gets a box for the term. */
    var search = null, timer = null, asked = null;
    function load() {
        /* A dynamic one is first asked, as its form opens, with the record's values (the lists it follows are not yet filled: a
           signup's Occurrence follows its ActivityTimeSlotID), then with the form's. */
        var params = dyn ? $tw.scalars($.extend({}, inst.params, asked ? $tw.gather(inst) : $tw.unserialize(inst.record))) : $.extend({}, inst.params);
        if (search) params.Search = search.val();
        /* Its AdditionalJSONParameters go with it (the admin menu's search names the AdminType whose menu it searches). */
        $.extend(params, JSON.parse(p.AdditionalJSONParameters || '{}'));
        return $tw.getPicklist(p.PicklistName, params).then(function (items) {
            if (!items.length && !search && !dyn && !p.AllowNew) search = $('<input type="text" class="tw-input tw-picklist-search" placeholder="Type to search..." />').insertBefore(sel)
                .on('input', function () { clearTimeout(timer); timer = setTimeout(load, 300); });
            fill(items);
        });
    }
    /* Its FinderNew (the view and state that make a new one) is a New beside it: once that window saves, the list is
       asked again and the record it saved is chosen by its ReturnValuePropertyName (an invoice's template's TemplateID),
       else by the field's FinderNewReturnPropertyName (Add Related Person's OtherPersonID: the PersonID its finder saved),
       else by the list's own (a new user's Person: the PersonID Quick Add Person saved, not one another user added meanwhile);
       asked after its first answer (a New clicked while the list is still asked would have that answer undo the choice). */
    var finder = conf.FinderNew || p.FinderNew;
    if (finder && finder.ViewName && p.PicklistName && !(a.Disabled || item.Disabled)) {
        el.append($tw.tpl('field', 'button', { Text: 'New', Name: '' }).addClass('tw-finder-new').on('click', function () {
            $tw.launchWindow(finder.ViewName, finder.StateCommand, {}, 'New', { refresh: function (saved) {
                return $.when(asked).then(load).then(function () {
                    var v = String((saved || {})[finder.ReturnValuePropertyName || p.FinderNewReturnPropertyName || sel.attr('data-prop')]);
                    if (sel.find('option').filter(function () { return this.value === v; }).length) sel.val(v).trigger('change');
                });
            } });
        }));
    }
    /* One that AllowNew takes a name typed in its box (as a combo box's own text): the typed text is its value. */
    if (p.AllowNew && !(a.Disabled || item.Disabled)) $('<input type="text" class="tw-input tw-picklist-new" />').attr('placeholder', p.EmptyText || '').insertBefore(sel).on('change', function () {
        var t = $.trim(this.value);
        if (t && !sel.find('option').filter(function () { return this.value === t; }).length) sel.append($('<option></option>').attr('value', t).text(t));
        if (t) sel.val(t).trigger('change');
    });
    /* One that names a LaunchPropertyName (the admin menu's search: its values are "View::Command") opens the chosen one as the menu does. */
    if (conf.LaunchPropertyName) sel.on('change', function () { var v = (sel.val() || '').split('::'); if (v[1]) $tw.launchSignal(v[0], v[1], {}, sel.find(':selected').text(), inst); });
    /* A dynamic one is asked even where its first items come with the view (asked with none of the form's values: Families > New's
       Responsible Person's "Select a Lead", an accounting item's Parent's "No Parents Found"), so it holds the record's choice. */
    if (conf.Items && conf.Items.length && !(dyn && p.PicklistName)) fill(conf.Items);
    else if (p.PicklistName) asked = load();
    if (dyn && p.PicklistName) inst.el.off(ev).on(ev, $.map(dyn.split(','), function (n) { return '[data-prop="' + n + '"]'; }).join(','), load);
    return el;
};

/* A view inside a layout: launched with its state, given the record it sits in as parameters (its dates
   as a form sends them back, its lists too: the portal's Drop-In Signup Dates read the form's ExtendedCareSessions),
   each one its Map names also under the name it maps to
   ({"PersonID":"ParentID"}), and drawn in its own LayoutCommand where it names one; its Label is the
   title of the view's panel (in tabs, the tab's title instead). Its view is the one the record's
   GetViewNameFromPropertyName names where that holds one (a multi-part form's item: its MPFBaseViewName). An action that names
   it in RefreshSubViewPropertyNames launches it again in its el, with the form's values (Billing Summary's Refresh). */
$tw.renderSubview = function (inst, item, el, values) {
    el = el || $('<div class="tw-subview"></div>').attr('data-subview', item.PropertyName || null).data('tw-item', item);
    /* One that loads when shown (DeferLoad) and holds no value of the form (no PropertyName) waits while its rule hides it, till
       $tw.react shows it: New Donation's saved window for a recurring gift asked the donation's summary, hidden as DonationID is null. */
    if (item.DeferLoad && !item.PropertyName && !$tw.isShown(inst, item)) return el.data('tw-deferred', true);
    var params = $tw.unserialize($.extend({}, inst.params, inst.record, values));
    $.each(item.Map || {}, function (from, to) { if (from in params) params[to] = params[from]; });
    $tw.launch(el, params[item.GetViewNameFromPropertyName] || item.ViewName, item.StateCommand, params, { opener: inst, layout: item.LayoutCommand, label: item.Label && item.Label.Text && item.Label.Text !== 'null' ? $tw.fill(item.Label.Text, inst.record) : '' });
    return el;
};

/* An iframe: its Src, its {{Field}}s filled from the record (the designer's reportName and id, the Mail Merge wizard's id and existing),
   with UseTicket given ?ticket= of a ticket that holds the record (the page it loads redeems it, not the record it was opened from
   (__view); the record keeps it as __ticketid for the view's actions); LoadingHtml until it loads. */
$tw.renderIFrame = function (inst, item) {
    var el = $('<div class="tw-iframe"></div>'), loading = $('<div class="tw-iframe-loading"></div>').html(item.LoadingHtml || '').appendTo(el);
    function show(src) {
        $('<iframe frameborder="0" style="width:100%;height:800px"></iframe>').on('load', function () { loading.remove(); }).attr('src', src).appendTo(el);
    }
    var src = $tw.fill(item.Src, $.extend({}, inst.params, inst.record));
    if (!item.UseTicket) show(src);
    else $tw.post({ ticket: JSON.stringify({ Parameters: $.extend({}, inst.params, inst.record) }, function (k, v) { return k === '__view' ? undefined : v; }) }).then(function (r) {
        var id = inst.record.__ticketid = ((r.List || [])[0] || {}).ID;
        show(src + (src.indexOf('?') < 0 ? '?' : '&') + 'ticket=' + encodeURIComponent(id || ''));
    });
    return el;
};

$tw.renderGrid = function (inst, item) {
    var el = $tw.tpl('container', 'grid', {}), head = el.find('thead'), body = el.find('tbody');
    var cols = item.ColumnSetup && item.ColumnSetup.length ? $.grep(item.ColumnSetup, function (c) { return c.Width !== 0; }) : $.map(inst.layout.DataFields || [], function (n) { return { PropertyName: n }; });
    /* A [Hidden] field's column is not drawn (as renderField draws no such field); its row still carries the value. */
    cols = $.grep(cols, function (c) { var f = inst.view.DataFields[c.PropertyName]; return !(f && f.Attributes && f.Attributes.Hidden); });
    var hr = $('<tr></tr>').appendTo(head);
    /* Each row's tick (unless HideCheckmarks): the ticked rows are the selection a multi-selection action takes. */
    var tick = function () { inst.ticked = $.grep(inst.data || [], function (row, r) { return body.children().eq(r).find('.tw-tick').prop('checked'); }); };
    if (!item.HideCheckmarks) hr.append('<th></th>');
    /* A column titled "null" has no header (a download button's column); a title is filled from the view's
       parameters, the record of the screen that holds the grid (Related People's "Guardian Of {{Firstname}}"). */
    $.each(cols, function (i, c) { hr.append($('<th></th>').html(c.Label && c.Label.Text === 'null' ? '' : $tw.fill($tw.labelOf(c, inst.view.DataFields[c.PropertyName]), inst.params)).css('width', c.Width || '')); });
    $.each(inst.data || [], function (r, row) {
        var tr = $('<tr class="tw-row"></tr>').appendTo(body);
        if (!item.HideCheckmarks) $('<td></td>').append($('<input type="checkbox" class="tw-tick" />').prop('checked', !!item.BulkActionsStartChecked).on('change', tick)).appendTo(tr);
        $.each(cols, function (i, c) {
            var v = row[c.PropertyName], f = inst.view.DataFields[c.PropertyName];
            /* A button column, or one that names an action, state or view link: its button, labelled from the row (none when that has no
               text, icon or image: the Leads grid's Inq is an <img> only). A column's Hide rule (DataAwareChanges) draws none on the rows it
               matches, as isShown reads a form's (Inq's HideField on LeadInquiryID "null": a lead with no inquiry); a Disable or Enable rule
               disables it by the row's value, as isEnabled reads a form's; a
               DisableAndChangeTitle one is then labelled with its TitleTemplate from the row (a closed task's "task is closed"). */
            if (c.Type === 'button' || (!f && $tw.findActionable(inst.view, c.PropertyName))) {
                var da = c.DataAwareChanges, ri = $.extend({}, inst, { record: row }), on = $tw.isEnabled(ri, { DataAwareness: da });
                var b = $tw.actionButton(ri, c.PropertyName, on || da.Type !== 'disableandchangetitle' ? null : { Text: da.TitleTemplate });
                if (b && (!$tw.isShown(ri, { DataAwareness: da }) || !$.trim(b.text()) && !b.find('i').attr('class') && !b.find('img').length)) b = null;
                tr.append($('<td></td>').append(b ? b.prop('disabled', !on).off('click').on('click', function () { inst.selected = row; $tw.invoke(inst, c.PropertyName); }) : null));
                return;
            }
            /* A field's TemplateColumnDisplay draws its cell from the row ("{{money Amount}}"). */
            if (f && f.Attributes && f.Attributes.TemplateColumnDisplay) v = $tw.fill(f.Attributes.TemplateColumnDisplay.TemplateText, row);
            else if (f && f.Attributes && (f.Attributes.ManagedDate || f.Type === 'datetime')) v = $tw.dateText(v);
            if (typeof v === 'boolean') v = v ? 'Yes' : 'No';
            tr.append($('<td></td>').html(v == null ? '' : String(v)));
        });
        tr.on('click', function () { body.find('tr').removeClass('tw-selected'); tr.addClass('tw-selected'); inst.selected = row; });
        if (item.DoubleClickPropertyName) tr.on('dblclick', function () { inst.selected = row; $tw.invoke(inst, item.DoubleClickPropertyName); });
    });
    tick();
    $tw.renderPaging(inst, el.find('.tw-paging'));
    return el;
};

/* The pager under a view's rows (a grid's, a paged list's): which rows of how many, "<" and ">" going through $tw.page. */
$tw.renderPaging = function (inst, paging) {
    var m = inst.modifiers, pg = $tw.pagingOf(inst.layout) || {};
    paging.text((inst.total ? (m.Start + 1) + '-' + (m.Start + (inst.data || []).length) : '0') + ' of ' + (inst.total || 0) + ' ');
    if (m.Start > 0) paging.append($('<button type="button">&lt;</button>').on('click', function () { $tw.page(inst, Math.max(0, m.Start - m.Limit)); }));
    if (m.Start + m.Limit < inst.total) paging.append($('<button type="button">&gt;</button>').on('click', function () { $tw.page(inst, m.Start + m.Limit); }));
    /* The paging item's PageSizes are offered, the asked one chosen; a choice asks the first page of that size. */
    if ((pg.PageSizes || []).length) paging.append($('<select class="tw-page-size"></select>').append($.map(pg.PageSizes, function (n) { return $('<option></option>').val(n).text(n)[0]; }))
        .val(m.Limit).on('change', function () { m.Limit = +this.value; $tw.page(inst, 0); }));
    return paging;
};

/* The page from row start. The layout's paging item's ActionPropertyNameOnBeforePageChange runs first (only when the form is dirty, where
   FireOnBeforePageChangeOnlyWhenDirty: Attendance's SaveAttendance saves the marks changed), and the page changes once the form is not
   dirty (a save that failed keeps the page, its marks and its message). */
$tw.page = function (inst, start) {
    var pg = $tw.pagingOf(inst.layout) || {}, name = pg.ActionPropertyNameOnBeforePageChange;
    $.when(name && (inst.dirty || !pg.FireOnBeforePageChangeOnlyWhenDirty) ? $tw.invoke(inst, name) : null).then(function () {
        if (!name || !inst.dirty) { inst.modifiers.Start = start; $tw.reload(inst); }
    });
};

/* A list: its items once a row (the view's rows, or the record's list that PropertyName names); each
   row is a form of its own, so a button in it runs with that row's values and reloads the view. */
$tw.renderList = function (inst, item) {
    var el = $('<div class="tw-list"></div>').attr('data-list', item.PropertyName || null);
    $.each((item.PropertyName ? inst.record[item.PropertyName] : inst.data) || [], function (i, row) {
        var part = $('<div class="tw-list-item tw-view-root"></div>').appendTo(el);
        var sub = $.extend({}, inst, { record: row, el: part, owner: inst.owner || inst, parent: inst, aware: [], templates: [], reacted: {}, asked: {} });
        part.data('tw-inst', sub);
        /* A row's own field runs the layout's reactions with the row's values (a gradebook cell saves its grade). */
        part.on('change.twreact', '[data-prop]', function (e, from) {
            if ($(this).closest('.tw-view-root')[0] === part[0]) $tw.react(sub, $(this).attr('data-prop'), from);
        });
        $tw.renderItems(sub, item.Items || [], part);
    });
    /* The view's rows that its layout's paging item pages have a pager under them, as a grid's. */
    if (!item.PropertyName && $tw.pagingOf(inst.layout)) el.append($tw.renderPaging(inst, $('<div class="tw-paging"></div>')));
    return el;
};

/* The menu tree: the state's data is the root node; a node with a view launches it (a signal to
   the tabs that listen for launches, else a window). */
$tw.renderTree = function (inst, item) {
    var el = $tw.tpl('container', 'menutree', {});
    function node(n, depth) {
        var li = $('<li></li>'), label = $('<span class="tw-node"></span>').text(n.Title || '').appendTo(li);
        if (n.ViewTypeFullyQualified) {
            label.addClass('tw-node-leaf').on('click', function () {
                $tw.launchSignal(n.ViewTypeFullyQualified, n.Command, n.Parameters || {}, n.Title, inst);
            });
        }
        if (n.Children && n.Children.length) {
            var ul = $('<ul></ul>').appendTo(li);
            $.each(n.Children, function (i, c) { ul.append(node(c, depth + 1)); });
            if (depth >= (item.LevelsToExpand || 0) && !n.StartExpanded) ul.hide();
            label.addClass('tw-node-folder').on('click', function () { ul.toggle(); });
        }
        return li;
    }
    var root = el.find('ul').addBack('ul').first();
    $.each(inst.data || [], function (i, n) {
        if (item.ShowRootNode) root.append(node(n, 0));
        else $.each(n.Children || [], function (j, c) { root.append(node(c, 1)); });
    });
    return el;
};

$tw.renderViewport = function (inst, item) {
    var el = $tw.tpl('container', 'viewport', {});
    $.each(['North', 'West', 'Center', 'East', 'South'], function (i, region) {
        if (item[region]) $tw.renderItems(inst, item[region].Items || [], el.find('.tw-region-' + region.toLowerCase()));
    });
    return el;
};

/* Tabs: each item a tab; the tabs that listen for launch signals take the views the menu launches. */
$tw.renderTabs = function (inst, item) {
    var el = $tw.tpl('container', 'tabs', {}), tabs = { el: el, heads: el.find('.tw-tab-heads'), panes: el.find('.tw-tab-panes') };
    tabs.add = function (title, closable) {
        var head = $('<li class="tw-tab-head"></li>').append($('<span></span>').html(title || '')), pane = $('<div class="tw-tab-pane"></div>');
        tabs.heads.append(head); tabs.panes.append(pane);
        head.on('click', function () { tabs.show(head, pane); });
        if (closable) head.append($('<span class="tw-tab-close">&times;</span>').on('click', function (e) {
            e.stopPropagation(); head.remove(); pane.remove(); tabs.heads.children().last().click();
        }));
        tabs.show(head, pane);
        return pane;
    };
    tabs.show = function (head, pane) {
        tabs.heads.children().removeClass('tw-active'); tabs.panes.children().hide();
        head.addClass('tw-active'); pane.show();
    };
    $.each(item.Items || [], function (i, sub) {
        var pane = tabs.add($tw.labelOf(sub), false);
        var el = $tw.renderItem(inst, sub.Type === 'view' ? $.extend({}, sub, { Label: null }) : sub);
        if (el) pane.append(el);
    });
    if (item.ListenForLaunchSignals) $tw.signalTarget = tabs;
    if (tabs.heads.children().length) tabs.heads.children().first().click();
    return el;
};
