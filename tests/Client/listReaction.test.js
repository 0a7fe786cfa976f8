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
