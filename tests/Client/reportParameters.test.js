/* A report's parameters: Basic Certificate's Student list is asked again with the
   form's values when a property its DynamicPickListPropertyName names changes; Run asks the report's own check
   (the view link's Method) before the viewer opens. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

/* Waits (up to 3 s, the machine may be busy) until ok() holds. */
async function until(ok) {
    for (let i = 0; i < 150 && !ok(); i++) await new Promise(r => setTimeout(r, 20));
}

test('a report parameter\'s dynamic pick list is asked again with the form\'s values when a named field changes', async () => {
    const view = { DataFields: {}, States: { Grid: { Command: 'GRID', LayoutCommand: 'LIST', AppendResultAsComponents: true } }, Layouts: { LIST: { LayoutCommand: 'LIST' } } };
    const rows = [
        { Key: 'TermID', Title: 'Term', Type: 'SHORT_TEXT', PickListItems: [{ Text: 'Fall', Value: 't1' }] },
        { Key: 'ProgramID', Title: 'Program', Type: 'SHORT_TEXT', PickListItems: [{ Text: 'Grade 1', Value: 'p1' }] },
        { Key: 'EnrollmentID', Title: 'Student', Type: 'SHORT_TEXT', PickListType: 'EnrollmentsForTermAndProgramPickList', DynamicPickListPropertyName: 'TermID,SuperTermID' }];
    const { $, $tw } = load(f => f.view ? view : f.action ? { List: rows } : f.picklist ? { List: (p => p.TermID === 't1' && p.ProgramID === 'p1' ? [{ Text: 'Ann Lee', Value: 'e1' }] : [])(JSON.parse(f.picklist).Parameters) } : {});
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'P', 'GRID', {});
    const students = () => el.find('select[data-prop="EnrollmentID"] option');
    await until(() => students().length);
    assert.strictEqual(students().length, 1);
    el.find('[data-prop="ProgramID"]').val('p1').trigger('change');
    el.find('[data-prop="TermID"]').val('t1').trigger('change');
    await until(() => students().length > 1);
    assert.strictEqual(students().last().text(), 'Ann Lee');
});

test("Run asks the link's Method first: what it finds wrong is shown and the viewer opens only once the form passes", async () => {
    const view = { DataFields: {}, States: { Chooser: { Command: 'CHOOSER', LayoutCommand: 'CHOOSERFORM' } },
        ViewLinks: [{ ActionType: 'viewlink', PropertyName: 'Run', ViewName: 'Viewer', Command: 'DEVEXPRESS', ViewLinkCommand: 'RUN', HasMethod: true, Launch: { Type: 'window' } }],
        Layouts: { CHOOSERFORM: { LayoutCommand: 'CHOOSERFORM', Items: [{ Type: 'field', PropertyName: 'TermID' }, { Type: 'field', FieldType: 'button', PropertyName: 'Run' }] } } };
    const { $, $tw } = load(f => f.view ? view : JSON.parse(f.action).Command !== 'RUN' ? { List: [{ TermID: '' }] }
        : { Validations: { WasSuccessful: !!JSON.parse(f.parameters).TermID, ExceptionsWarningsAndFatals: JSON.parse(f.parameters).TermID ? [] : [{ Message: 'Please select a term!' }] } });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'Chooser', 'CHOOSER', {});
    await until(() => el.find('[data-action=Run]').length);
    el.find('[data-action=Run]').click();
    await until(() => el.find('.tw-message').length);
    assert.deepStrictEqual([el.find('.tw-message').text(), $('.tw-modal').length], ['Please select a term!', 0]);
    el.find('[data-prop=TermID]').val('t1');
    el.find('[data-action=Run]').click();
    await until(() => $('.tw-modal').length);
    assert.strictEqual($('.tw-modal').length, 1);
});
