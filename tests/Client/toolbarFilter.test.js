/* A pick list in a grid's toolbar filters as it is chosen (renderManager.js's renderToolbar): the state runs
   again, the value as a column filter of its PrimitiveType (VolunteerSignupView's "By Activity Category"), or
   with DontUseColumnFilters as a parameter (PersonView's "By Role"); clearing it drops the filter. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test('choosing and clearing a toolbar pick list runs the grid state with its filter', async () => {
    const pick = (name, extra) => Object.assign({ Type: 'picklist', PropertyName: name, PrimitiveType: 'guid', PickListItems: [{ Text: 'Grounds', Value: 'g1' }, { Text: 'All' }] }, extra);
    const view = { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        TopToolbar: [pick('ActivityTypeID'), pick('ApplicationRoleCode', { DontUseColumnFilters: true, PrimitiveType: 'string' })],
        Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Title' }] }] } } };
    const c = load(f => f.view ? view : { List: [{ Title: 'Lawn Care', ActivityTypeID: 'h2' }] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Signups', 'GRID', {});
    const asked = () => { const f = c.posts.filter(p => p.action).pop(); return { p: JSON.parse(f.parameters), m: JSON.parse(f.modifiers) }; };
    c.$('select[data-prop=ActivityTypeID]').val('g1').trigger('change');
    assert.deepStrictEqual(asked().m.ColumnFilters, [{ PropertyName: 'ActivityTypeID', Type: 'guid', Value: 'g1' }]);
    assert.strictEqual(c.$('select[data-prop=ActivityTypeID]').val(), 'g1');
    c.$('select[data-prop=ApplicationRoleCode]').val('g1').trigger('change');
    assert.deepStrictEqual([asked().p.ApplicationRoleCode, asked().m.ColumnFilters.length], ['g1', 1]);
    c.$('select[data-prop=ActivityTypeID] option:contains(All)').prop('selected', true).parent().trigger('change');
    assert.deepStrictEqual([asked().m.ColumnFilters, c.$('select[data-prop=ActivityTypeID]').val()], [[], '']);
});

test("a toolbar pick list not chosen sends no filter, though the grid's rows hold a value of its name (Families' By Has Invoices)", async () => {
    const pick = name => ({ Type: 'picklist', PropertyName: name, PrimitiveType: 'boolean', PickListItems: [{ Text: 'Yes', Value: 'true' }, { Text: 'No', Value: 'false' }, { Text: 'All' }] });
    const view = { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        TopToolbar: [pick('HasInvoices'), pick('ExternalPaymentProfileExists')], Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'AccountTitle' }] }] } } };
    const c = load(f => f.view ? view : { List: [{ AccountTitle: 'Cole, Ann', HasInvoices: 'false', ExternalPaymentProfileExists: 'false' }] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Families', 'GRID', {});
    c.$('select[data-prop=ExternalPaymentProfileExists]').val('true').trigger('change');
    const last = c.posts.filter(p => p.action).pop();
    assert.deepStrictEqual([JSON.parse(last.modifiers).ColumnFilters, c.$('select[data-prop=HasInvoices]').val()], [[{ PropertyName: 'ExternalPaymentProfileExists', Type: 'boolean', Value: 'true' }], '']);
});

test("a toolbar pick list's InitialValue filters the grid's first page (Lead Statuses' By Active Status)", async () => {
    const view = { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        TopToolbar: [{ Type: 'picklist', PropertyName: 'Active', PrimitiveType: 'boolean', InitialValue: 'true', PickListItems: [{ Text: 'Active', Value: 'true' }, { Text: 'Inactive', Value: 'false' }, { Text: 'All' }] }],
        Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Title' }] }] } } };
    const c = load(f => f.view ? view : { List: [{ Title: 'New Contact' }] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'LeadStatuses', 'GRID', {});
    const first = c.posts.find(p => p.action);
    assert.deepStrictEqual([JSON.parse(first.parameters).Active, JSON.parse(first.modifiers).ColumnFilters], ['true', [{ PropertyName: 'Active', Type: 'boolean', Value: 'true' }]]);
});

test("a toolbar pick list's All (no Value) shows All once the grid is loaded again, not the blank caption (Tasks' By Task Status)", async () => {
    const view = { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        TopToolbar: [{ Type: 'picklist', PropertyName: 'IsClosed', PrimitiveType: 'string', InitialValue: 'False', PickListItems: [{ Text: 'Open', Value: 'False' }, { Text: 'Closed', Value: 'True' }, { Text: 'All' }] }],
        Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Title' }] }] } } };
    const c = load(f => f.view ? view : { List: [{ Title: 'Call the Byrons' }] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Tasks', 'GRID', {});
    c.$('select[data-prop=IsClosed] option:contains(All)').prop('selected', true).parent().trigger('change');
    await new Promise(r => setTimeout(r, 50));
    assert.deepStrictEqual([JSON.parse(c.posts.filter(p => p.action).pop().modifiers).ColumnFilters, c.$('select[data-prop=IsClosed] option:selected').text()], [[], 'All']);
});

test("a toolbar pick list filters as its field's type in the view's DataFields, not its declared PrimitiveType (Thank Yous' By Completion Status)", async () => {
    const view = { DataFields: { Complete: { PropertyName: 'Complete', Type: 'boolean' } }, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        TopToolbar: [{ Type: 'picklist', PropertyName: 'Complete', PrimitiveType: 'string', InitialValue: 'false', PickListItems: [{ Text: 'Complete', Value: 'true' }, { Text: 'Not Complete', Value: 'false' }] }],
        Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Title' }] }] } } };
    const c = load(f => f.view ? view : { List: [{ Title: 'Gift Thank Yous' }] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'ThankYous', 'GRID', {});
    c.$('select[data-prop=Complete]').val('true').trigger('change');
    assert.deepStrictEqual(c.posts.filter(p => p.action).map(p => JSON.parse(p.modifiers).ColumnFilters), [[{ PropertyName: 'Complete', Type: 'boolean', Value: 'false' }], [{ PropertyName: 'Complete', Type: 'boolean', Value: 'true' }]]);
});

test("a toolbar pick list of a Hidden field is drawn and the grid lists its rows (Condition Check's Condition, the view's key)", async () => {
    const view = { DataFields: { HealthConditionID: { PropertyName: 'HealthConditionID', Type: 'guid', Attributes: { Hidden: {} } } }, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        TopToolbar: [{ Type: 'picklist', PropertyName: 'HealthConditionID', PrimitiveType: 'guid', PickListItems: [{ Text: 'Asthma', Value: 'a1' }] }], Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'SearchName' }] }] } } };
    const c = load(f => f.view ? view : { List: [{ SearchName: 'Ada Zephyr', HealthConditionID: 'a1' }] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'ConditionCheck', 'GRID', {});
    assert.deepStrictEqual([c.$('select[data-prop=HealthConditionID]').length, c.$('td:contains(Ada Zephyr)').length], [1, 1]);
});

test("a toolbar date's InitialValue goes with the grid's first request (Pledge Payments Due's BeginDate)", async () => {
    const view = { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        TopToolbar: [{ Type: 'datepicker', PropertyName: 'BeginDate', InitialValue: '12/14/2026' }], Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'GivingName' }] }] } } };
    const c = load(f => f.view ? view : { List: [{ GivingName: 'Rosa' }] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'PledgePaymentsDue', 'GRID', {});
    assert.strictEqual(JSON.parse(c.posts.find(p => p.action).parameters).BeginDate, '2026-12-14T00:00:00');
});

test("the toolbar's search box runs the grid state from the first page with its term as the modifiers' Search (People Records)", async () => {
    const view = { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' } }, Layouts: { G: { LayoutCommand: 'G',
        TopToolbar: [{ Type: 'search' }], Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Lastname' }] }] } } };
    const c = load(f => f.view ? view : { List: [{ Lastname: 'Quill' }], Total: 40 });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'People', 'GRID', {});
    c.$('.tw-paging button').click();
    c.$('input.tw-search').val('Quill').trigger(c.$.Event('keydown', { which: 13 }));
    const m = JSON.parse(c.posts.filter(p => p.action).pop().modifiers);
    assert.deepStrictEqual([m.Search, m.Start, c.$('input.tw-search').val()], [{ ALL: 'Quill' }, 0, 'Quill']);
});

test("a grouped action's item named as the group (Courses' New > New) is chosen by its name and opens its state; the group's caption is no choice", async () => {
    const view = { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'G' },
        New: { ActionType: 'state', Command: 'NEW', LayoutCommand: 'N', Label: { Text: 'New' } }, QuickNew: { ActionType: 'state', Command: 'QUICKNEW', LayoutCommand: 'N', Label: { Text: 'Quick Add New Course' } } },
        Layouts: { G: { LayoutCommand: 'G', TopToolbar: [{ Type: 'groupedactions', Label: { Text: 'New' }, GroupedActionPropertyNames: ['New', 'QuickNew'] }],
            Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Title' }] }] }, N: { LayoutCommand: 'N', Items: [] } } };
    const c = load(f => f.view ? view : { List: [] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'Courses', 'GRID', {});
    const sel = c.$('select.tw-grouped-actions'), choices = sel.find('option').filter((i, o) => !o.disabled && !o.hidden);
    assert.strictEqual(sel.find('option:selected').text(), 'New');
    choices.filter((i, o) => o.text === 'New').first().prop('selected', true).parent().trigger('change');
    await new Promise(r => setTimeout(r, 250));
    assert.deepStrictEqual(c.posts.filter(p => p.action).map(p => JSON.parse(p.action).Command), ['GRID', 'NEW']);
});
