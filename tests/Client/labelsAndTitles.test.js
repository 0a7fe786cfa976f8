/* Labels and titles as the handler sends them: a field with no Label and no NiceName (or a NiceName "null") has no label, a view
   titled "null" none, a window's title is HTML; a pick list that AllowNew sends the name typed in it (the cash's Taken By). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const settle = () => new Promise(r => setTimeout(r, 250));
function client(view, row) {
    const c = load(f => f.view ? view : f.picklist ? { List: [] } : { List: [row || {}] });
    c.el = c.$('<div></div>').appendTo(c.window.document.body);
    return c;
}
const form = (fields, items, label) => ({ DataFields: fields, States: { E: { Command: 'EDIT', LayoutCommand: 'F' } },
    Actions: { Save: { ActionType: 'action', Command: 'SAVE' } }, Layouts: { F: { LayoutCommand: 'F', Label: label, Items: items } } });

test('a field with no Label and no NiceName, or a NiceName "null", is drawn without a label, not its property name (IncludeCalendars, New Donation\'s RecurType)', async () => {
    const c = client(form({ BeginDate: { Type: 'datetime', Attributes: { NiceName: { Text: 'Starts On:' } } }, RecurType: { Type: 'string', Attributes: { NiceName: { Text: 'null' } } } },
        [{ Type: 'field', FieldType: 'checkboxgroup', PropertyName: 'IncludeCalendars' }, { Type: 'field', FieldType: 'auto', PropertyName: 'BeginDate' },
            { Type: 'field', FieldType: 'radiogroup', PropertyName: 'RecurType', Items: [{ Text: 'Periodic', Value: 'Periodic' }] }]));
    await c.$tw.launch(c.el, 'V', 'EDIT', {});
    assert.strictEqual(c.el.find('.tw-field > label').map(function () { return c.$(this).text(); }).get().join('|'), '|Starts On:|');
});

test('a view whose Label is "null" has no title, nor one with no Label, nor such a subview launched again (the student portal\'s assignment calendar)', async () => {
    for (const label of [{ Text: 'null' }, undefined]) {
        const view = form({}, [], label), c = client(view);
        view.Layouts.F.PropertyName = 'GridForm';
        await c.$tw.launch(c.el, 'V', 'EDIT', {});
        assert.strictEqual(c.el.find('.tw-panel-title').length, 0);
    }
    /* nor a data-aware subview launched again as its field changes (Assessment Averaging's CoursesInfo) */
    const outer = form({}, [{ Type: 'field', FieldType: 'textbox', PropertyName: 'TermID' },
        { Type: 'view', ViewName: 'B', StateCommand: 'EDIT', Label: { Text: 'null' }, PropertyName: 'CoursesInfo', DataAwareness: { PropertyName: 'TermID', Type: 'alwaysrefresh' } }]);
    const c = load(f => f.view ? (JSON.parse(f.view).View === 'B' ? form({}, []) : outer) : { List: [{}] });
    c.el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(c.el, 'V', 'EDIT', {}); await settle();
    c.el.find('[data-prop=TermID]').first().val('t1').trigger('change'); await settle();
    assert.strictEqual(c.el.find('.tw-panel-title').length, 0);
});

test('a window\'s title is drawn as HTML (the person window\'s "Editing Person:")', async () => {
    const c = client(form({}, [], { Text: '<span>Editing Person:</span> <u>{{PersonTitle}}</u>' }), { PersonTitle: 'Ann Lee' });
    await c.$tw.launchWindow('V', 'EDIT', {}, 'Edit');
    assert.strictEqual(c.$('.tw-modal-title').html(), '<span>Editing Person:</span> <u>Ann Lee</u>');
});

test('a title whose label ends in a stray </div> draws its panel whole: body\'s fields and toolbar buttons (Add a New Field to Custom Form)', async () => {
    const view = form({}, [{ Type: 'field', FieldType: 'textbox', PropertyName: 'Label' }], { Text: 'Add a New Field to Custom Form: "<b>{{Title}}</b>"</div>' });
    view.Layouts.F.BottomToolbar = [{ Type: 'button', PropertyName: 'Save' }];
    const c = client(view, { Title: 'Inquiry form X' });
    await c.$tw.launchWindow('V', 'EDIT', {}, 'Add</div>');
    assert.deepStrictEqual([c.$('.tw-modal-body [data-prop=Label]').length, c.$('.tw-modal-body .tw-toolbar-bottom button').length, c.$('.tw-modal-title').text()],
        [1, 1, 'Add a New Field to Custom Form: "Inquiry form X"']);
});

test('a pick list that AllowNew sends the name typed in its box (Cash Taken By)', async () => {
    const c = client(form({ TakenByName: { Attributes: { PicklistField: { PicklistName: 'Names', AllowNew: true, EmptyText: 'Type a new name' } } } },
        [{ Type: 'field', FieldType: 'auto', PropertyName: 'TakenByName' }]));
    await c.$tw.launch(c.el, 'V', 'EDIT', {}); await settle();
    c.el.find('.tw-picklist-new').val('Ms. Office').trigger('change');
    c.$tw.invoke(c.el.data('tw-inst'), 'Save'); await settle();
    assert.strictEqual(JSON.parse(c.posts.filter(f => f.action && JSON.parse(f.action).Command === 'SAVE')[0].parameters).TakenByName, 'Ms. Office');
});

test("a grid column's title is filled from the view's parameters, the person whose screen holds it (Related People's \"Guardian Of {{Firstname}}\")", async () => {
    const view = { DataFields: { IsGuardian: { Attributes: { NiceName: { Text: 'Guardian Of {{Firstname}}' } } } }, States: { FULL: { Command: 'FULL', LayoutCommand: 'G' } },
        Layouts: { G: { LayoutCommand: 'G', Items: [{ Type: 'grid', HideCheckmarks: true, ColumnSetup: [{ PropertyName: 'IsGuardian' }] }] } } };
    const c = client(view, { OtherPersonTitle: 'Mary Lee', IsGuardian: true });
    await c.$tw.launch(c.el, 'V', 'FULL', { PersonID: 'p1', Firstname: 'Jane' });
    assert.strictEqual(c.el.find('th').text(), 'Guardian Of Jane');
});

test('a window opened from a grid inside a form reads the form\'s record through {{#with __view}}, and sends it back with nothing (Edit Custom Form\'s fields grid\'s "+")', async () => {
    const items = { DataFields: {}, States: { FOR: { Command: 'FOR', LayoutCommand: 'G' }, NEWFOR: { Command: 'NEWFOR', LayoutCommand: 'N' } },
        Actions: { New: { ActionType: 'viewlink', ViewName: 'Items', Command: 'NEWFOR' }, Save: { ActionType: 'action', Command: 'SAVE' } },
        Layouts: { G: { LayoutCommand: 'G', TopToolbar: [{ Type: 'button', PropertyName: 'New' }], Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Title' }] }] },
            N: { LayoutCommand: 'N', Label: { Text: 'Add a New Field to Custom Form: "<b>{{#with __view}}{{Title}}{{/with}}</b>"' },
                Items: [{ Type: 'field', FieldType: 'template', Template: "<div class='tw-info-header'>to <b>{{#with __view}}{{Title}}{{/with}}</b></div>" }] } } };
    const rows = { EDIT: { Title: 'Inquiry form X', MetaDataGroupID: 'g1' }, FOR: { Title: 'Field A' }, NEWFOR: { Title: null }, SAVE: {} };
    const c = load(f => f.view ? (JSON.parse(f.view).View === 'Items' ? items : form({}, [{ Type: 'view', ViewName: 'Items', StateCommand: 'FOR' }])) : { List: [rows[JSON.parse(f.action).Command]] });
    await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), 'V', 'EDIT', {}); await settle();
    c.$('.tw-subview [data-action=New]').click(); await settle();
    assert.deepStrictEqual([c.$('.tw-modal-title').text(), c.$('.tw-modal .tw-info-header').text()], ['Add a New Field to Custom Form: "Inquiry form X"', 'to Inquiry form X']);
    c.$tw.invoke(c.$('.tw-modal .tw-view-root').data('tw-inst'), 'Save'); await settle();
    assert.ok(c.posts.filter(f => f.action).every(f => f.parameters.indexOf('__view') < 0));
});
