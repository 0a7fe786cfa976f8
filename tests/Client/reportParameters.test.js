/* A report's parameters (issue 44, item 8): Basic Certificate's Student list is asked again with the
   form's values when a property its DynamicPickListPropertyName names changes. */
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
