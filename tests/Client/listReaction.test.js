/* A field in a row of an inline list (the gradebook's grade boxes) runs the layout's reactions with that row's values. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

async function until(ok) {
    for (let i = 0; i < 150 && !ok(); i++) await new Promise(r => setTimeout(r, 20));
}

test('a grade typed in a row of the list is sent with the row, and the answer goes into that row', async () => {
    const layout = { LayoutCommand: 'L', Reactions: [{ Trigger: { PropertyNames: ['GradeOrPoints'] }, ReactionMethod: { Name: 'Grade' } }],
        Items: [{ Type: 'list', PropertyName: 'Entries', Items: [{ Type: 'field', FieldType: 'textbox', PropertyName: 'GradeOrPoints' }, { Type: 'field', FieldType: 'textbox', PropertyName: 'PointsDisplay' }] }] };
    const view = { DataFields: {}, States: { S: { Command: 'S', LayoutCommand: 'L' } }, Layouts: { L: layout } };
    const c = load(f => f.view ? view : f.reaction ? { List: [{ PointsDisplay: JSON.parse(f.parameters).GradeOrPoints }] }
        : { List: [{ Entries: [{ RegistrationID: 'r1', GradeOrPoints: '' }, { RegistrationID: 'r2', GradeOrPoints: '' }] }] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', {});
    await until(() => el.find('input[data-prop="GradeOrPoints"]').length === 2);
    el.find('input[data-prop="GradeOrPoints"]').eq(1).val('88').trigger('change');
    await until(() => el.find('input[data-prop="PointsDisplay"]').eq(1).val());
    const sent = JSON.parse(c.posts.filter(f => f.reaction).pop().parameters);
    assert.strictEqual(sent.RegistrationID, 'r2');
    assert.strictEqual(sent.GradeOrPoints, '88');
    assert.strictEqual(el.find('input[data-prop="PointsDisplay"]').eq(1).val(), '88');
    assert.strictEqual(el.find('input[data-prop="PointsDisplay"]').eq(0).val(), '');
});

test("a form's reaction is sent with its window's parameters beside the form's values (a lead's Change Status, its LeadID)", async () => {
    const layout = { LayoutCommand: 'L', Reactions: [{ Trigger: { PropertyNames: ['StatusChoiceID'] }, ReactionMethod: { Name: 'StatusChoiceChanged' } }],
        Items: [{ Type: 'field', FieldType: 'radiogroup', PropertyName: 'StatusChoiceID', Items: [{ Text: 'Lost', Value: 's1' }] },
            { Type: 'field', FieldType: 'textbox', PropertyName: 'Reason', DataAwareness: { PropertyName: 'HasReasons', Type: 'enable', Value: 'true' } }] };
    const view = { DataFields: {}, States: { S: { Command: 'S', LayoutCommand: 'L' } }, Layouts: { L: layout } };
    const c = load(f => f.view ? view : f.reaction ? { List: [{ HasReasons: JSON.parse(f.parameters).LeadID === 'lead1' }] } : { List: [{ StatusChoiceID: null }] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', { LeadID: 'lead1' });
    await until(() => el.find('input[data-prop="StatusChoiceID"]').length === 1);
    assert.ok(el.find('input[data-prop="Reason"]').prop('disabled'));
    el.find('input[data-prop="StatusChoiceID"]').prop('checked', true).trigger('change');
    await until(() => !el.find('input[data-prop="Reason"]').prop('disabled'));
    assert.strictEqual(JSON.parse(c.posts.filter(f => f.reaction).pop().parameters).StatusChoiceID, 's1');
    assert.strictEqual(el.find('input[data-prop="Reason"]').prop('disabled'), false);
});

test("a link in a list row's template runs its action with its data-parameters (a gradebook header's EditEntry)", async () => {
    const layout = { LayoutCommand: 'L', Items: [{ Type: 'list', PropertyName: 'Entries', Items: [{ Type: 'field', FieldType: 'template',
        Template: '<a data-action-property-name="EditEntry" data-parameters=\'{ "PrimaryKeyID": "{{GradebookEntryID}}"}\'>{{Title}}</a>' }] }] };
    const view = { DataFields: {}, States: { S: { Command: 'S', LayoutCommand: 'L' }, EditEntry: { ActionType: 'viewlink', PropertyName: 'EditEntry', ViewName: 'E', Command: 'EDITFORCOURSE' } }, Layouts: { L: layout } };
    const c = load(f => f.view ? view : { List: [{ Entries: [{ GradebookEntryID: 'q1', Title: 'Quiz' }] }] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', {});
    await until(() => el.find('a[data-action-property-name]').length === 1);
    el.find('a[data-action-property-name]').trigger('click');
    await until(() => c.posts.some(f => /EDITFORCOURSE/.test(f.action)));
    assert.strictEqual(JSON.parse(c.posts.filter(f => /EDITFORCOURSE/.test(f.action)).pop().parameters).PrimaryKeyID, 'q1');
});
